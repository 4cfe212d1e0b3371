using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.Input;
using Avalonia.Markup.Xaml;

namespace CalveTro.Creator.Views;

public partial class ProjectCreatePage : UserControl
{
    /// <summary>
    /// Builds one list row. The bindings set no source, so Name, ShowsId and Id resolve against
    /// the DataContext of the item this row shows.
    /// </summary>
    private static Control BuildItemRow()
    {
        var row = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions
            {
                new ColumnDefinition(new GridLength(1, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0, GridUnitType.Auto))
            }
        };

        var title = new TextBlock
        {
            VerticalAlignment = VerticalAlignment.Center
        };
        title.Bind(TextBlock.TextProperty, new Binding("Name"));
        row.Children.Add(title);

        var badge = new Border
        {
            Background = new ImmutableSolidColorBrush(Color.FromUInt32(0xFF3A3A3A)),
            CornerRadius = new CornerRadius(4),
            Padding = new Thickness(6, 2, 6, 2),
            Margin = new Thickness(10, 0, 0, 0)
        };
        Grid.SetColumn(badge, 1);
        // When ShowsId is false the hidden badge takes no space, so the Auto column shrinks to
        // zero and the title gets the full width.
        badge.Bind(Visual.IsVisibleProperty, new Binding("ShowsId"));
        row.Children.Add(badge);

        var badgeText = new TextBlock
        {
            Foreground = new ImmutableSolidColorBrush(Color.FromUInt32(0xFFA8A8A8)),
            FontSize = 11
        };
        badgeText.Bind(TextBlock.TextProperty, new Binding("Id"));
        badge.Child = badgeText;

        return row;
    }
}
