/*
 * Builds the status block for one item in code and returns its root StackPanel, with every piece
 * reading the data context through bindings. The block stacks a detail line, an elapsed-time line,
 * and an error area holding a message and a retry button.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Styling;

namespace CalveTro.Creator.Views;

public partial class ReleaseFormPage : UserControl
{
    private static class StatusTemplate
    {
        /// <summary>
        /// Each call makes a new control tree, so no controls are shared between the items that use
        /// it.
        /// </summary>
        public static object Build(IServiceProvider serviceProvider)
        {
            var root = new StackPanel
            {
                Spacing = 4.0,
                Margin = new Thickness(0.0, 2.0, 0.0, 6.0)
            };

            var description = new TextBlock();
            root.Children.Add(description);
            description.Bind(TextBlock.TextProperty, new Binding("DetailText"));
            // Hidden when null or empty, so a blank detail takes no space.
            description.Bind(Visual.IsVisibleProperty, new Binding("DetailText") { Converter = StringConverters.IsNotNullOrEmpty });
            description.FontSize = 11.0;
            description.Foreground = new ImmutableSolidColorBrush(0xFFA8A8A8u);
            description.TextWrapping = TextWrapping.Wrap;

            var status = new TextBlock();
            root.Children.Add(status);
            status.Bind(TextBlock.TextProperty, new Binding("ElapsedTimeText"));
            // Like the detail line, the elapsed time takes no space while its text is null or
            // empty.
            status.Bind(Visual.IsVisibleProperty, new Binding("ElapsedTimeText") { Converter = StringConverters.IsNotNullOrEmpty });
            status.FontSize = 11.0;
            status.Foreground = new ImmutableSolidColorBrush(0xFF8A8A8Au);

            var errorPanel = new StackPanel();
            root.Children.Add(errorPanel);
            // One HasError binding shows or hides the message and the button together.
            errorPanel.Bind(Visual.IsVisibleProperty, new Binding("HasError"));
            errorPanel.Spacing = 6.0;

            var errorMessage = new TextBlock();
            errorPanel.Children.Add(errorMessage);
            errorMessage.Bind(TextBlock.TextProperty, new Binding("ErrorMessage"));
            errorMessage.FontSize = 11.0;
            errorMessage.Foreground = new ImmutableSolidColorBrush(0xFFF09898u);
            errorMessage.TextWrapping = TextWrapping.Wrap;

            var retryButton = new Button();
            errorPanel.Children.Add(retryButton);
            // Resource lookups are observed rather than read once, so the label and theme follow
            // later changes to the resource.
            retryButton.Bind(ContentControl.ContentProperty, retryButton.GetResourceObservable("Action.Retry"));
            retryButton.Bind(Button.CommandProperty, new Binding("RetryCommand"));
            // The selector casts the resource to ControlTheme, so a resource of any other type
            // gives a null theme.
            retryButton.Bind(StyledElement.ThemeProperty, retryButton.GetResourceObservable("BorderlessButton", value => value as ControlTheme));
            // The Warning class lets styles pick out this button.
            retryButton.Classes.Add("Warning");
            retryButton.Padding = new Thickness(12.0, 4.0, 12.0, 4.0);
            retryButton.FontSize = 12.0;
            retryButton.HorizontalAlignment = HorizontalAlignment.Left;

            return root;
        }
    }
}
