/*
 * Avalonia user control whose constructor only loads its layout from markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace CalveTro.Creator.Views;

public partial class DownloadFlyoutView : UserControl
{
    public DownloadFlyoutView()
    {
        InitializeComponent();
    }
}
