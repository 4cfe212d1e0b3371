/// <summary>
/// Game selection shown as cover-art cards in a wrapping grid.
/// Clicking a card runs the page's select-game command for that game.
/// </summary>
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Media.Immutable;
using CalveTro.Creator.Models;
using CalveTro.Creator.ViewModels;
using CalveTro.Shared.Converters;

namespace CalveTro.Creator.Views;

public partial class ProjectCreatePage : UserControl
{
    /// <summary>
    /// Items panel for the game list: the horizontal WrapPanel flows cards left to right and starts
    /// a new row when the available width runs out.
    /// </summary>
    internal static readonly FuncTemplate<Panel?> GamesPanelTemplate =
        new(() => new WrapPanel { Orientation = Orientation.Horizontal });

    /// <summary>
    /// The factory ignores both arguments, so every card is built the same way and gets its data
    /// only through bindings against the item set as its DataContext.
    /// </summary>
    internal static readonly FuncDataTemplate<object> GameCardTemplate =
        new((_, _) => BuildGameCard());

    /// <summary>
    /// This row template for icon entries uses BuildIconItem, which adds an indent spacer that
    /// BuildIconSelection lacks.
    /// </summary>
    internal static readonly FuncDataTemplate<object> IconItemTemplate =
        new((_, _) => BuildIconItem());

    internal static readonly FuncDataTemplate<object> IconSelectionTemplate =
        new((_, _) => BuildIconSelection());

    public ProjectCreatePage()
    {
        InitializeComponent();
        // Runs on every DataContext change, so a newly assigned view model also gets the logo
        // picker; any other DataContext type is left untouched.
        DataContextChanged += (_, _) =>
        {
            // The lambda captures this page, so the view model can open the image picker through a
            // plain delegate whenever it calls PickLogoFunc.
            if (DataContext is ProjectCreatePageViewModel vm)
                vm.PickLogoFunc = () => ImagePicker.PickLogoAsync(this);
        };
    }

    private void InitializeComponent()
    {
        BuildLayout();
    }

    private static Control BuildGameCard()
    {
        var button = new Button
        {
            Margin = new Thickness(0, 0, 16, 16)
        };
        // The button's own DataContext is the game item, so the command is found by walking up to
        // the nearest UserControl ancestor and reading SelectGameCommand from that ancestor's
        // DataContext.
        button.Bind(Button.CommandProperty, new ReflectionBinding("DataContext.SelectGameCommand")
        {
            RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor)
            {
                AncestorType = typeof(UserControl)
            }
        });
        // A binding with no path yields the whole DataContext, so the game item itself becomes the
        // command parameter.
        button.Bind(Button.CommandParameterProperty, new ReflectionBinding());
        // The GameCard style class lets styles target these buttons.
        button.Classes.Add("GameCard");

        var cover = new Image
        {
            Stretch = Stretch.UniformToFill
        };
        // UniformToFill, together with ClipToBounds on the frame below, crops the cover to fill
        // the 120 by 180 box rather than letterboxing it.
        cover.Bind(Image.SourceProperty, new ReflectionBinding("CoverSource"));
        RenderOptions.SetBitmapInterpolationMode(cover, BitmapInterpolationMode.HighQuality);

        var frame = new Border
        {
            Width = 120,
            Height = 180,
            CornerRadius = new CornerRadius(2),
            ClipToBounds = true,
            Background = new ImmutableSolidColorBrush(0xFF303030),
            BorderThickness = new Thickness(2),
            Child = cover
        };
        // The border brush follows IsSelected through BoolToAccentConverter, so the 2-pixel border
        // changes with the game's selection state.
        frame.Bind(Border.BorderBrushProperty, new ReflectionBinding("IsSelected")
        {
            Converter = BoolToAccentConverter.Instance
        });

        var title = new TextBlock
        {
            HorizontalAlignment = HorizontalAlignment.Center,
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap,
            FontSize = 13,
            Foreground = new ImmutableSolidColorBrush(0xFFDCDCDC)
        };
        title.Bind(TextBlock.TextProperty, new ReflectionBinding("Name"));

        // The width matches the frame's 120, so long titles wrap beneath the cover instead of
        // widening the card.
        var panel = new StackPanel
        {
            Spacing = 8,
            Width = 120
        };
        panel.Children.Add(frame);
        panel.Children.Add(title);

        button.Content = panel;
        return button;
    }

    private static Control BuildIconItem()
    {
        // This transparent 16-pixel spacer indents nested entries and is shown only when IsSubcategory
        // is true.
        var indent = new Rectangle
        {
            Width = 16,
            Height = 1,
            Fill = new ImmutableSolidColorBrush(0x00FFFFFF)
        };
        indent.Bind(Visual.IsVisibleProperty, new ReflectionBinding("IsSubcategory"));

        var icon = new Image
        {
            Width = 20,
            Height = 20,
            Stretch = Stretch.Uniform
        };
        icon.Bind(Image.SourceProperty, new ReflectionBinding("Icon"));
        // Uniform keeps the icon's aspect ratio inside its 20 by 20 box, and high-quality
        // interpolation smooths scaled bitmaps.
        RenderOptions.SetBitmapInterpolationMode(icon, BitmapInterpolationMode.HighQuality);

        var label = new TextBlock
        {
            VerticalAlignment = VerticalAlignment.Center
        };
        label.Bind(TextBlock.TextProperty, new ReflectionBinding("Name"));

        var panel = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 8
        };
        panel.Children.Add(indent);
        panel.Children.Add(icon);
        panel.Children.Add(label);
        return panel;
    }

    /// <summary>
    /// Binds the same Icon and Name properties as BuildIconItem, but with a 16-pixel icon, 6-pixel
    /// spacing and no indent spacer.
    /// </summary>
    private static Control BuildIconSelection()
    {
        var icon = new Image
        {
            Width = 16,
            Height = 16,
            Stretch = Stretch.Uniform
        };
        icon.Bind(Image.SourceProperty, new ReflectionBinding("Icon"));
        RenderOptions.SetBitmapInterpolationMode(icon, BitmapInterpolationMode.HighQuality);

        var label = new TextBlock
        {
            VerticalAlignment = VerticalAlignment.Center
        };
        label.Bind(TextBlock.TextProperty, new ReflectionBinding("Name"));

        var panel = new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Spacing = 6
        };
        panel.Children.Add(icon);
        panel.Children.Add(label);
        return panel;
    }
}
