/*
 * Window whose code-behind only loads its XAML-declared layout when constructed.
 */
using Avalonia.Controls;

namespace CalveTro.Creator.Views;

public partial class LoginWindow : Window
{
    public LoginWindow()
    {
        InitializeComponent();
    }
}
