/*
 * Builds, in code rather than markup, the visual card for one dependency in the project edit page.
 * BuildDependencyCard assembles a bordered grid with a logo slot, a text column and a remove
 * button. Each shown value is bound by property name to the card's data context.
 * BuildDependencyTagsPanel supplies the wrapping panel for the version tags. Look and layout
 * details come mostly from the style class names added to each element.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Media.Immutable;
using Material.Icons;
using Material.Icons.Avalonia;
using Ursa.Controls;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
    /// <summary>
    /// The card keeps no state of its own, so the item it is bound to must expose LogoSource,
    /// IsLogoLoading, IsLogoLoadFailed, Name, Author, AdaptedVersions, DeleteCommand and CanDelete.
    /// </summary>
    private static Control BuildDependencyCard()
    {
        var card = new Border();
        card.Classes.Add("DependencyCard");

        var root = new Grid();
        card.Child = root;

        // Gives a 36-pixel logo column, a 12-pixel gap, then the rest of the width for the
        // details.
        var content = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("36,12,*")
        };
        root.Children.Add(content);

        var logoFrame = new Border();
        Grid.SetColumn(logoFrame, 0);
        logoFrame.Classes.Add("DependencyLogoFrame");
        content.Children.Add(logoFrame);

        // The logo, skeleton and placeholder share one cell and overlap, and their visibility
        // bindings decide which one shows.
        var logoGrid = new Grid();
        logoFrame.Child = logoGrid;

        var logo = new Image
        {
            Stretch = Stretch.UniformToFill
        };
        logo.Bind(Image.SourceProperty, new Binding("LogoSource"));
        RenderOptions.SetBitmapInterpolationMode(logo, BitmapInterpolationMode.HighQuality);
        // Hides the image while LogoSource is null, so the skeleton or placeholder beneath it
        // shows instead.
        logo.Bind(Visual.IsVisibleProperty, new Binding("LogoSource") { Converter = ObjectConverters.IsNotNull });
        logoGrid.Children.Add(logo);

        var logoSkeleton = new Skeleton
        {
            CornerRadius = new CornerRadius(5),
            IsActive = true
        };
        logoSkeleton.Bind(Skeleton.IsLoadingProperty, new Binding("IsLogoLoading"));
        logoSkeleton.Bind(Visual.IsVisibleProperty, new Binding("IsLogoLoading"));
        logoGrid.Children.Add(logoSkeleton);

        var logoPlaceholder = new MaterialIcon
        {
            Kind = MaterialIconKind.CubeOutline,
            Width = 18,
            Height = 18,
            Foreground = new ImmutableSolidColorBrush(0xFF8C8C8C),
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };
        logoPlaceholder.Bind(Visual.IsVisibleProperty, new Binding("IsLogoLoadFailed"));
        logoGrid.Children.Add(logoPlaceholder);

        // A MinWidth of 0 lets the details shrink with the star column, and MaxHeight caps how
        // tall the name, author and tag rows can make the card.
        var details = new StackPanel
        {
            Spacing = 4,
            MinWidth = 0,
            MaxHeight = 76
        };
        Grid.SetColumn(details, 2);
        content.Children.Add(details);

        var name = new TextBlock();
        name.Classes.Add("DependencyResultName");
        name.Bind(TextBlock.TextProperty, new Binding("Name"));
        details.Children.Add(name);

        var author = new TextBlock();
        author.Classes.Add("DependencyResultAuthor");
        author.Bind(TextBlock.TextProperty, new Binding("Author"));
        details.Children.Add(author);

        var tags = new ItemsControl();
        tags.Bind(ItemsControl.ItemsSourceProperty, new Binding("AdaptedVersions"));
        tags.VerticalAlignment = VerticalAlignment.Center;
        tags.ItemsPanel = new FuncTemplate<Panel?>(BuildDependencyTagsPanel);
        // The template ignores its arguments, and each built tag takes its version from its
        // DataContext.
        tags.ItemTemplate = new FuncDataTemplate<object>((_, _) => BuildDependencyVersionTag());
        details.Children.Add(tags);

        var removeButton = new Button();
        removeButton.Classes.Add("DependencyDeleteButton");
        removeButton.Classes.Add("Danger");
        removeButton.Bind(Button.CommandProperty, new Binding("DeleteCommand"));
        removeButton.Bind(Visual.IsVisibleProperty, new Binding("CanDelete"));
        // Theme and tooltip are looked up as resource observables, so they update when those
        // resources change.
        removeButton.Bind(StyledElement.ThemeProperty, removeButton.GetResourceObservable("SolidButton"));
        removeButton.Bind(ToolTip.TipProperty, removeButton.GetResourceObservable("ProjectEdit.Dependencies.Remove"));
        removeButton.Content = new MaterialIcon
        {
            Kind = MaterialIconKind.Delete,
            Width = 14,
            Height = 14
        };
        // Added to root rather than content, so the button overlays the card instead of taking a
        // column.
        root.Children.Add(removeButton);

        return card;
    }

    private static Panel? BuildDependencyTagsPanel()
    {
        // A WrapPanel lets the tags flow onto further lines.
        return new WrapPanel();
    }
}
