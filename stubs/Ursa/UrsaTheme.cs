// Stand-in for the Ursa.Controls themes: a Styles class carrying, keyed by type, a code-built
// ControlTheme for each stand-in control. App.axaml includes it.
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Styling;
using Ursa.Common;

namespace Ursa.Controls;

public class UrsaTheme : Styles
{
    private static readonly IBrush Accent = new SolidColorBrush(Color.Parse("#FF8A1F"));
    private static readonly IBrush Field = new SolidColorBrush(Color.Parse("#2A2C31"));
    private static readonly IBrush Line = new SolidColorBrush(Color.Parse("#3A3A3F"));

    public UrsaTheme()
    {
        Add<Badge>(BadgeTemplate());
        Add<MultiComboBox>(MultiComboBoxTemplate());
        Add<MultiComboBoxItem>(MultiComboBoxItemTemplate());
        Add<Timeline>(new FuncControlTemplate<Timeline>((_, scope) =>
            new ItemsPresenter { Name = "PART_ItemsPresenter" }.RegisterInNameScope(scope)));
        Add<TimelineItem>(TimelineItemTemplate());
    }

    /// <summary>Binds target's property to source's property through a mapping.</summary>
    private static void Map(AvaloniaObject target, AvaloniaProperty targetProperty, AvaloniaObject source,
        AvaloniaProperty sourceProperty, Func<object?, object?> map) =>
        target.Bind(targetProperty, new Binding(sourceProperty.Name) { Source = source, Converter = new FuncValueConverter<object?, object?>(map) });

    private void Add<T>(IControlTemplate template) where T : Control =>
        Resources[typeof(T)] = new ControlTheme(typeof(T)) { Setters = { new Setter(TemplatedControl.TemplateProperty, template) } };

    private static IControlTemplate BadgeTemplate() => new FuncControlTemplate<Badge>((badge, scope) =>
    {
        var content = new ContentPresenter { Name = "PART_ContentPresenter" };
        content[!ContentPresenter.ContentProperty] = badge[!ContentControl.ContentProperty];
        var text = new TextBlock { Foreground = Brushes.White, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        Map(text, TextBlock.TextProperty, badge, HeaderedContentControl.HeaderProperty, h => h?.ToString());
        text[!TextBlock.FontSizeProperty] = badge[!Badge.BadgeFontSizeProperty];
        var container = new Border
        {
            Name = "PART_BadgeContainer",
            Background = new SolidColorBrush(Color.Parse("#E5484D")),
            CornerRadius = new CornerRadius(8),
            Child = text,
        }.RegisterInNameScope(scope);
        Map(container, Visual.IsVisibleProperty, badge, HeaderedContentControl.HeaderProperty, h => Badge.HasHeader(h));
        Map(container, Layoutable.HorizontalAlignmentProperty, badge, Badge.CornerPositionProperty, p => p is CornerPosition.TopLeft or CornerPosition.BottomLeft ? HorizontalAlignment.Left : HorizontalAlignment.Right);
        Map(container, Layoutable.VerticalAlignmentProperty, badge, Badge.CornerPositionProperty, p => p is CornerPosition.TopLeft or CornerPosition.TopRight ? VerticalAlignment.Top : VerticalAlignment.Bottom);
        return new Panel { Children = { content, container } };
    });

    private static IControlTemplate MultiComboBoxTemplate() => new FuncControlTemplate<MultiComboBox>((box, scope) =>
    {
        var chosen = new ItemsControl { ItemsPanel = new FuncTemplate<Panel?>(() => new WrapPanel { ItemSpacing = 10 }) };
        chosen[!ItemsControl.ItemsSourceProperty] = box[!MultiComboBox.SelectedItemsProperty];
        chosen[!ItemsControl.ItemTemplateProperty] = box[!MultiComboBox.SelectedItemTemplateProperty];
        var placeholder = new TextBlock { Opacity = 0.5, VerticalAlignment = VerticalAlignment.Center };
        placeholder[!TextBlock.TextProperty] = box[!MultiComboBox.PlaceholderTextProperty];
        placeholder[!Visual.IsVisibleProperty] = box[!MultiComboBox.IsPlaceholderVisibleProperty];
        var arrow = new TextBlock { Text = "▾", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 0, 0) };
        Grid.SetColumn(arrow, 1);
        var closed = new Border
        {
            MinHeight = 32,
            Padding = new Thickness(8, 4),
            CornerRadius = new CornerRadius(6),
            Background = Field,
            BorderBrush = Line,
            BorderThickness = new Thickness(1),
            Child = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto"), Children = { new Panel { Children = { placeholder, chosen } }, arrow } },
        };
        var rows = new ScrollViewer { Content = new ItemsPresenter { Name = "PART_ItemsPresenter" }.RegisterInNameScope(scope) };
        rows[!Layoutable.MaxHeightProperty] = box[!MultiComboBox.MaxDropDownHeightProperty];
        var popup = new Popup
        {
            PlacementTarget = closed,
            Placement = PlacementMode.Bottom,
            IsLightDismissEnabled = true,
            Child = new Border { Background = Field, BorderBrush = Line, BorderThickness = new Thickness(1), CornerRadius = new CornerRadius(6), Padding = new Thickness(4), Child = rows },
        };
        popup[!Popup.IsOpenProperty] = box[!MultiComboBox.IsDropDownOpenProperty];
        Map(popup, Layoutable.MinWidthProperty, closed, Visual.BoundsProperty, b => ((Rect)b!).Width);
        popup.Closed += (_, _) => box.IsDropDownOpen = false;
        return new Panel { Children = { closed, popup } };
    });

    private static IControlTemplate MultiComboBoxItemTemplate() => new FuncControlTemplate<MultiComboBoxItem>((row, scope) =>
    {
        var check = new TextBlock { Text = "✓", Width = 18, Foreground = Accent, VerticalAlignment = VerticalAlignment.Center };
        Map(check, Visual.OpacityProperty, row, MultiComboBoxItem.IsSelectedProperty, s => s is true ? 1d : 0d);
        var content = new ContentPresenter { Name = "PART_ContentPresenter", VerticalAlignment = VerticalAlignment.Center }.RegisterInNameScope(scope);
        content[!ContentPresenter.ContentProperty] = row[!ContentControl.ContentProperty];
        content[!ContentPresenter.ContentTemplateProperty] = row[!ContentControl.ContentTemplateProperty];
        Grid.SetColumn(content, 1);
        var border = new Border
        {
            Padding = new Thickness(8, 6),
            CornerRadius = new CornerRadius(4),
            Background = Brushes.Transparent,
            Child = new Grid { ColumnDefinitions = new ColumnDefinitions("Auto,*"), Children = { check, content } },
        };
        Map(border, Visual.OpacityProperty, row, Avalonia.Input.InputElement.IsEffectivelyEnabledProperty, e => e is true ? 1d : 0.4d);
        return border;
    });

    private static IControlTemplate TimelineItemTemplate() => new FuncControlTemplate<TimelineItem>((item, scope) =>
    {
        var dot = new Ellipse { Width = 12, Height = 12, Margin = new Thickness(0, 4, 0, 0) };
        Map(dot, Shape.FillProperty, item, TimelineItem.TypeProperty, t => t switch
        {
            TimelineItemType.Ongoing => new SolidColorBrush(Color.Parse("#3B82F6")),
            TimelineItemType.Success => new SolidColorBrush(Color.Parse("#22C55E")),
            TimelineItemType.Warning => new SolidColorBrush(Color.Parse("#F59E0B")),
            TimelineItemType.Error => new SolidColorBrush(Color.Parse("#E5484D")),
            _ => Line,
        });
        var rail = new StackPanel { Children = { dot, new Rectangle { Width = 2, Height = 24, Fill = Line, Margin = new Thickness(0, 4, 0, 0) } } };
        var header = new ContentPresenter { Name = "PART_HeaderPresenter", FontWeight = FontWeight.SemiBold }.RegisterInNameScope(scope);
        header[!ContentPresenter.ContentProperty] = item[!HeaderedContentControl.HeaderProperty];
        header[!ContentPresenter.ContentTemplateProperty] = item[!HeaderedContentControl.HeaderTemplateProperty];
        var body = new ContentPresenter { Name = "PART_ContentPresenter" }.RegisterInNameScope(scope);
        body[!ContentPresenter.ContentProperty] = item[!ContentControl.ContentProperty];
        body[!ContentPresenter.ContentTemplateProperty] = item[!ContentControl.ContentTemplateProperty];
        var text = new StackPanel { Spacing = 2, Margin = new Thickness(12, 0, 0, 8), Children = { header, body } };
        Grid.SetColumn(text, 1);
        return new Grid { ColumnDefinitions = new ColumnDefinitions("Auto,*"), Children = { rail, text } };
    });
}
