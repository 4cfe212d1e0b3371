/*
 * Supplies three code-built item templates for list controls on the project edit page: an
 * icon-and-name row that can be indented, a smaller icon-and-name row, and a coloured level badge
 * beside a title. Each static FuncDataTemplate ignores its arguments and calls a builder, so every
 * realised item gets a new control tree. All content comes from bindings by property name,
 * resolved against the item as DataContext.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
    /// <summary>
    /// Static and shared by every page instance; this works because each build returns new controls
    /// rather than one reused tree.
    /// </summary>
    private static readonly IDataTemplate IndentedIconItemTemplate =
        new FuncDataTemplate<object>((_, _) => BuildIndentedIconItem());

    private static readonly IDataTemplate IconItemTemplate =
        new FuncDataTemplate<object>((_, _) => BuildIconItem());

    private static readonly IDataTemplate BadgeItemTemplate =
        new FuncDataTemplate<object>((_, _) => BuildBadgeItem());

    private static Control BuildIndentedIconItem()
    {
        var panel = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };

        // A transparent 16-pixel spacer, shown only when the item's IsSubcategory is true, pushes
        // subcategory rows right of their parent rows.
        var indent = new Rectangle { Width = 16, Height = 1, Fill = Brushes.Transparent };
        indent.Bind(Visual.IsVisibleProperty, new Binding("IsSubcategory"));
        panel.Children.Add(indent);

        var icon = new Image { Width = 20, Height = 20, Stretch = Stretch.Uniform };
        icon.Bind(Image.SourceProperty, new Binding("Icon"));
        // Icons are scaled into a 20×20 box with their aspect ratio kept, so high-quality
        // interpolation smooths the resize.
        RenderOptions.SetBitmapInterpolationMode(icon, BitmapInterpolationMode.HighQuality);
        panel.Children.Add(icon);

        var label = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        label.Bind(TextBlock.TextProperty, new Binding("Name"));
        panel.Children.Add(label);

        return panel;
    }

    /// <summary>
    /// Like the indented row but with a 16-pixel icon, spacing of 6 and no spacer.
    /// </summary>
    private static Control BuildIconItem()
    {
        var panel = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 6 };

        var icon = new Image { Width = 16, Height = 16, Stretch = Stretch.Uniform };
        icon.Bind(Image.SourceProperty, new Binding("Icon"));
        RenderOptions.SetBitmapInterpolationMode(icon, BitmapInterpolationMode.HighQuality);
        panel.Children.Add(icon);

        var label = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        label.Bind(TextBlock.TextProperty, new Binding("Name"));
        panel.Children.Add(label);

        return panel;
    }

    private static Control BuildBadgeItem()
    {
        var panel = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };

        // MinWidth gives short level texts badges of equal width; longer text widens the badge
        // beyond 34 by its content plus 4 pixels of padding on each side.
        var badge = new Border
        {
            CornerRadius = new CornerRadius(4),
            Height = 20,
            MinWidth = 34,
            Padding = new Thickness(4, 0, 4, 0)
        };
        badge.Bind(Border.BackgroundProperty, new Binding("BadgeBrush"));
        // The "!" negates IsNone, so the badge is hidden for the "None" option.
        badge.Bind(Visual.IsVisibleProperty, new Binding("!IsNone"));

        var badgeText = new TextBlock
        {
            Foreground = new SolidColorBrush(Color.FromUInt32(0xFF1F1F23)),
            FontSize = 11,
            FontWeight = FontWeight.Bold,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };
        badgeText.Bind(TextBlock.TextProperty, new Binding("LevelText"));
        badge.Child = badgeText;
        panel.Children.Add(badge);

        var label = new TextBlock
        {
            VerticalAlignment = VerticalAlignment.Center,
            TextTrimming = TextTrimming.CharacterEllipsis
        };
        label.Bind(TextBlock.TextProperty, new Binding("Title"));
        label.Bind(TextBlock.ForegroundProperty, new Binding("TitleBrush"));
        panel.Children.Add(label);

        return panel;
    }
}
