/*
 * Builds the item templates for the project-creation page's lists in code rather than markup. The
 * two badge templates build the same row: a colored level badge next to a title. The tagged
 * template builds a name with a grey id tag beside it. Every text, brush and visibility value is
 * bound by property name against each item's data context, so items must expose those names.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;

namespace CalveTro.Creator.Views;

public partial class ProjectCreatePage : UserControl
{
    /// <summary>
    /// The lambda ignores its arguments and builds a fresh control tree on each call, so no two
    /// items share controls.
    /// </summary>
    private static readonly FuncDataTemplate<object> BadgeItemTemplate = new((_, _) => BuildBadgeRow());

    /// <summary>
    /// Uses the same builder as BadgeItemTemplate, so selected items render identically.
    /// </summary>
    private static readonly FuncDataTemplate<object> SelectedBadgeItemTemplate = new((_, _) => BuildBadgeRow());

    private static readonly FuncDataTemplate<object> TaggedItemTemplate = new((_, _) => BuildTaggedRow());

    private static Control BuildBadgeRow()
    {
        StackPanel row = new()
        {
            Orientation = Orientation.Horizontal,
            Spacing = 8
        };

        // A fixed dark foreground keeps the badge text readable on whatever BadgeBrush the item
        // supplies.
        TextBlock badgeText = new()
        {
            Foreground = new ImmutableSolidColorBrush(0xFF1F1F23),
            FontSize = 11,
            FontWeight = FontWeight.Bold,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };
        badgeText.Bind(TextBlock.TextProperty, new Binding("LevelText"));

        Border badge = new()
        {
            CornerRadius = new CornerRadius(4),
            Height = 20,
            MinWidth = 34,
            Padding = new Thickness(4, 0, 4, 0),
            Child = badgeText
        };
        // The badge color comes from each item's BadgeBrush, not from a fixed brush.
        badge.Bind(Border.BackgroundProperty, new Binding("BadgeBrush"));
        // The leading "!" negates the value, so the badge is hidden whenever the item's IsNone is
        // true.
        badge.Bind(Visual.IsVisibleProperty, new Binding("!IsNone"));
        row.Children.Add(badge);

        // Character-ellipsis trimming shortens long titles instead of widening the row.
        TextBlock label = new()
        {
            VerticalAlignment = VerticalAlignment.Center,
            TextTrimming = TextTrimming.CharacterEllipsis
        };
        label.Bind(TextBlock.TextProperty, new Binding("Title"));
        label.Bind(TextBlock.ForegroundProperty, new Binding("TitleBrush"));
        row.Children.Add(label);

        return row;
    }

    private static Control BuildTaggedRow()
    {
        Grid row = new()
        {
            ColumnDefinitions = new ColumnDefinitions("*,Auto")
        };

        TextBlock label = new()
        {
            VerticalAlignment = VerticalAlignment.Center
        };
        label.Bind(TextBlock.TextProperty, new Binding("Name"));
        row.Children.Add(label);

        TextBlock tagText = new()
        {
            Foreground = new ImmutableSolidColorBrush(0xFFA8A8A8),
            FontSize = 11
        };
        tagText.Bind(TextBlock.TextProperty, new Binding("Id"));

        Border tag = new()
        {
            Background = new ImmutableSolidColorBrush(0xFF3A3A3A),
            CornerRadius = new CornerRadius(4),
            Padding = new Thickness(6, 2, 6, 2),
            Margin = new Thickness(10, 0, 0, 0),
            Child = tagText
        };
        // Puts the tag in the Auto column; without this it would overlap the name in column 0.
        Grid.SetColumn(tag, 1);
        tag.Bind(Visual.IsVisibleProperty, new Binding("ShowsId"));
        row.Children.Add(tag);

        return row;
    }
}
