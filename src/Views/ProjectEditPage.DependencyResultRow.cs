/*
 * Builds, in code, the visual tree for one dependency search result: a full-width button bound to
 * AddCommand that holds a logo area and a text column, followed by a divider. Every binding names
 * a path on the DataContext the row inherits, so one tree serves any result item. In the logo
 * area, image, loading skeleton and placeholder icon share one grid cell, and their visibility
 * bindings decide which ones show. A check badge sits over the logo when IsDependencyAdded is
 * true. The version tags list gets its panel from BuildDependencyTagsPanel and each tag from
 * CreateDependencyVersionTag.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Media.Imaging;
using Material.Icons;
using Material.Icons.Avalonia;
using CalveTro.Creator.ViewModels;
using Ursa.Controls;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
    /// <summary>
    /// Each call returns a new tree with no source of its own, so the caller's DataContext supplies
    /// every path below; static keeps it free of page instance state.
    /// </summary>
    private static Control BuildDependencyResultRow()
    {
        // The outer StackPanel keeps the divider below the button, so the divider is not part of
        // the clickable area.
        var root = new StackPanel();

        var rowButton = new Button();
        root.Children.Add(rowButton);
        rowButton.Classes.Add("DataTableRow");
        // Because the whole row is the button, a click anywhere on it runs the bound AddCommand.
        rowButton.Bind(Button.CommandProperty, new Binding("AddCommand"));
        rowButton.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        rowButton.VerticalContentAlignment = VerticalAlignment.Center;

        // Columns "36,12,*" give the logo 36 px, leave column 1 empty as a 12 px gap, and hand the
        // remaining width to the details.
        var rowGrid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("36,12,*"),
            Height = 48,
            VerticalAlignment = VerticalAlignment.Center
        };
        rowButton.Content = rowGrid;

        // The frame and the badge share this single cell; the badge is added after the frame, so
        // it draws on top of the logo.
        var logoHost = new Grid
        {
            Width = 36,
            Height = 36,
            VerticalAlignment = VerticalAlignment.Center
        };
        Grid.SetColumn(logoHost, 0);
        rowGrid.Children.Add(logoHost);

        var logoFrame = new Border();
        logoFrame.Classes.Add("DependencyLogoFrame");
        logoHost.Children.Add(logoFrame);

        var logoContent = new Grid();
        logoFrame.Child = logoContent;

        var logoImage = new Image();
        logoContent.Children.Add(logoImage);
        logoImage.Bind(Image.SourceProperty, new Binding("LogoSource"));
        logoImage.Stretch = Stretch.UniformToFill;
        RenderOptions.SetBitmapInterpolationMode(logoImage, BitmapInterpolationMode.HighQuality);
        // The image hides while LogoSource is null, so the skeleton or placeholder icon underneath can
        // show in its place.
        logoImage.Bind(Visual.IsVisibleProperty, new Binding("LogoSource") { Converter = ObjectConverters.IsNotNull });

        // The skeleton is both shown and animating only while IsLogoLoading is true.
        var logoSkeleton = new Skeleton
        {
            CornerRadius = new CornerRadius(5),
            IsActive = true
        };
        logoContent.Children.Add(logoSkeleton);
        logoSkeleton.Bind(Skeleton.IsLoadingProperty, new Binding("IsLogoLoading"));
        logoSkeleton.Bind(Visual.IsVisibleProperty, new Binding("IsLogoLoading"));

        var placeholderIcon = new MaterialIcon
        {
            Kind = MaterialIconKind.PackageVariant,
            Width = 18,
            Height = 18,
            Foreground = new ImmutableSolidColorBrush(0xFF8C8C8C),
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };
        // The icon is added last in logoContent so it draws above the image. Its visibility comes
        // from IsLogoLoadFailed, not from LogoSource being null.
        logoContent.Children.Add(placeholderIcon);
        placeholderIcon.Bind(Visual.IsVisibleProperty, new Binding("IsLogoLoadFailed"));

        var addedBadge = new Border();
        logoHost.Children.Add(addedBadge);
        addedBadge.Classes.Add("DependencyAddedBadge");
        addedBadge.Bind(Visual.IsVisibleProperty, new Binding("IsDependencyAdded"));
        addedBadge.Child = new MaterialIcon
        {
            Kind = MaterialIconKind.Check,
            Width = 15,
            Height = 15,
            Foreground = new ImmutableSolidColorBrush(0xFF52C41A),
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center
        };

        // MinWidth 0 lets the details column shrink with the star column instead of forcing the
        // row wider.
        var details = new StackPanel
        {
            Spacing = 3,
            MinWidth = 0,
            VerticalAlignment = VerticalAlignment.Center
        };
        Grid.SetColumn(details, 2);
        rowGrid.Children.Add(details);

        var nameText = new TextBlock();
        details.Children.Add(nameText);
        nameText.Classes.Add("DependencyResultName");
        nameText.Bind(TextBlock.TextProperty, new Binding("Name"));

        // "*,Auto" gives the tags their natural width on the right, so the author text takes only
        // what is left and narrows first.
        var infoGrid = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("*,Auto"),
            ColumnSpacing = 12,
            VerticalAlignment = VerticalAlignment.Center
        };
        details.Children.Add(infoGrid);

        var authorText = new TextBlock();
        Grid.SetColumn(authorText, 0);
        infoGrid.Children.Add(authorText);
        authorText.Classes.Add("DependencyResultAuthor");
        authorText.VerticalAlignment = VerticalAlignment.Center;
        authorText.Bind(TextBlock.TextProperty, new Binding("Author"));

        var tagsList = new ItemsControl();
        Grid.SetColumn(tagsList, 1);
        infoGrid.Children.Add(tagsList);
        tagsList.Bind(ItemsControl.ItemsSourceProperty, new Binding("AdaptedVersions"));
        tagsList.VerticalAlignment = VerticalAlignment.Center;
        tagsList.ItemsPanel = new FuncTemplate<Panel?>(BuildDependencyTagsPanel);
        // The template ignores both arguments, so every version item gets an identically built
        // tag; anything item-specific must come from bindings inside it.
        tagsList.ItemTemplate = new FuncDataTemplate<object>((_, _) => CreateDependencyVersionTag());

        // The divider is the last child of the root, so it sits under the row.
        var divider = new Border();
        divider.Classes.Add("DataTableRowDivider");
        root.Children.Add(divider);

        return root;
    }
}
