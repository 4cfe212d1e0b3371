/*
 * Avalonia user control whose constructor only loads its paired markup.
 */
using Avalonia.Controls;

namespace CalveTro.Creator.Views;

public partial class AboutPage : UserControl
{
    public AboutPage()
    {
        // Builds the controls declared in the matching AXAML file.
        InitializeComponent();
    }
}
