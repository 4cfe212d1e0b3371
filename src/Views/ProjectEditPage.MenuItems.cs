/*
 * Adds two bindable properties to the page, a string command and the name of the active menu item,
 * plus a click handler that sends a clicked button's content text to that command.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
    public IRelayCommand<string>? SelectMenuItemCommand
    {
        get => GetValue(SelectMenuItemCommandProperty);
        set => SetValue(SelectMenuItemCommandProperty, value);
    }

    public string? ActiveMenuItem
    {
        get => GetValue(ActiveMenuItemProperty);
        set => SetValue(ActiveMenuItemProperty, value);
    }

    /// <summary>
    /// Registering these as styled properties lets XAML bindings and styles set them.
    /// </summary>
    public static readonly StyledProperty<IRelayCommand<string>?> SelectMenuItemCommandProperty =
        AvaloniaProperty.Register<ProjectEditPage, IRelayCommand<string>?>(nameof(SelectMenuItemCommand));

    public static readonly StyledProperty<string?> ActiveMenuItemProperty =
        AvaloniaProperty.Register<ProjectEditPage, string?>(nameof(ActiveMenuItem));

    // Called when user clicks on a menu item
    private void OnMenuItemClicked(object? sender, RoutedEventArgs e)
    {
        if (sender is Button button)
        {
            // The button's content text serves as the menu item key, so non-text content passes
            // whatever its ToString returns.
            string? selectedItem = button.Content?.ToString();
            // When no command is bound or the content is null, the click is ignored.
            if (SelectMenuItemCommand != null && selectedItem != null)
            {
                SelectMenuItemCommand.Execute(selectedItem);
            }
        }
    }
}
