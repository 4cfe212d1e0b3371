/*
 * User control whose code-behind only loads its XAML-declared layout when constructed.
 */
using Avalonia.Controls;

namespace CalveTro.Creator.Views;

public partial class AccountsPage : UserControl
{
    public AccountsPage()
    {
        InitializeComponent();
    }
}
