/*
 * Builds one row of the release table in code, for use as a per-item visual whose bindings resolve
 * against the row's data context. The row stacks a five-column grid above a divider. A full-width
 * open button carries the text cells, and download and delete buttons share the fixed last column.
 * The page also registers a bubbling routed event. Its constructor loads the XAML and then runs
 * the template and callback wiring.
 */
using System;
using System.Security.Cryptography;
using Avalonia.Media.Imaging;
using CalveTro.Creator.Services;
using CalveTro.Creator.ViewModels;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Data;
using Avalonia.Interactivity;
using Ursa.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.TextFormatting;
using Avalonia.Platform.Storage;
using CalveTro.Creator;
using Avalonia.Threading;
using Avalonia.Input;
using CalveTro.Creator.Views;
using Material.Icons;
using Material.Icons.Avalonia;

namespace CalveTro.Creator.Views;

public partial class ProjectEditPage : UserControl
{
    public ProjectEditPage()
    {
        InitializeComponent();
        WireTemplatesAndCallbacks();
    }

    /// <summary>
    /// Bubble routing lets any ancestor of the page handle this event by registering for it,
    /// without a direct reference to the page.
    /// </summary>
    public static readonly RoutedEvent<RoutedEventArgs> DeliveryGuideIndexChangedEvent =
    RoutedEvent.Register<ProjectEditPage, RoutedEventArgs>("DeliveryGuideIndexChanged", RoutingStrategies.Bubble);

    /// <summary>
    /// Static, so it can be passed around as a template factory. Each call returns a fresh control
    /// tree, and every binding path is relative to whatever data context the row receives.
    /// </summary>
    private static Control BuildReleaseRow()
    {
        var row = new StackPanel();

        var rowGrid = new Grid();
        row.Children.Add(rowGrid);
        rowGrid.Classes.Add("ReleaseDataTableRow");
        // The outer grid and the inner cell grid use the same column set, so the cells inside the
        // open button line up with the action buttons. For example, at 640 pixels wide, 554 pixels
        // remain after the 86-pixel column, about 8.66 per star. That gives roughly 130, 121, 216
        // and 87 pixels.
        rowGrid.ColumnDefinitions = new ColumnDefinitions
        {
            new ColumnDefinition(new GridLength(15, GridUnitType.Star)),
            new ColumnDefinition(new GridLength(14, GridUnitType.Star)),
            new ColumnDefinition(new GridLength(25, GridUnitType.Star)),
            new ColumnDefinition(new GridLength(10, GridUnitType.Star)),
            new ColumnDefinition(new GridLength(86, GridUnitType.Pixel))
        };

        var openButton = new Button();
        rowGrid.Children.Add(openButton);
        // Spanning all five columns makes the whole row a click target for EditCommand, including
        // the area behind the action buttons.
        Grid.SetColumnSpan(openButton, 5);
        openButton.Classes.Add("DataTableRow");
        openButton.Bind(Button.CommandProperty, new Binding("EditCommand"));

        var cellGrid = new Grid();
        openButton.Content = cellGrid;
        cellGrid.ColumnDefinitions = new ColumnDefinitions
        {
            new ColumnDefinition(new GridLength(15, GridUnitType.Star)),
            new ColumnDefinition(new GridLength(14, GridUnitType.Star)),
            new ColumnDefinition(new GridLength(25, GridUnitType.Star)),
            new ColumnDefinition(new GridLength(10, GridUnitType.Star)),
            new ColumnDefinition(new GridLength(86, GridUnitType.Pixel))
        };

        var typePanel = new StackPanel();
        cellGrid.Children.Add(typePanel);
        Grid.SetColumn(typePanel, 0);
        typePanel.Orientation = Orientation.Horizontal;
        typePanel.Spacing = 8;
        typePanel.Margin = new Thickness(12, 0, 12, 0);
        typePanel.VerticalAlignment = VerticalAlignment.Center;

        var badge = new Border();
        typePanel.Children.Add(badge);
        badge.Classes.Add("ReleaseTypeBadge");
        // Each boolean toggles its own style class on the badge, so styles keyed on release, beta
        // or alpha can colour it. More than one class is applied if more than one flag is true.
        badge.BindClass("release", new Binding("IsRelease"), null);
        badge.BindClass("beta", new Binding("IsBeta"), null);
        badge.BindClass("alpha", new Binding("IsAlpha"), null);

        var badgeText = new TextBlock();
        badge.Child = badgeText;
        badgeText.Classes.Add("ReleaseTypeBadgeText");
        badgeText.Bind(TextBlock.TextProperty, new Binding("TypeBadge"));

        var versionText = new TextBlock();
        typePanel.Children.Add(versionText);
        versionText.Classes.Add("DataTableCell");
        versionText.Bind(TextBlock.TextProperty, new Binding("VersionName"));
        versionText.Margin = new Thickness(0, 0, 0, 0);

        var dateText = new TextBlock();
        cellGrid.Children.Add(dateText);
        Grid.SetColumn(dateText, 1);
        dateText.Classes.Add("DataTableCell");
        dateText.Bind(TextBlock.TextProperty, new Binding("FormattedUpdated"));
        dateText.Margin = new Thickness(12, 0, 12, 0);

        var tagsList = new ItemsControl();
        cellGrid.Children.Add(tagsList);
        Grid.SetColumn(tagsList, 2);
        tagsList.Bind(ItemsControl.ItemsSourceProperty, new Binding("GameVersionTags"));
        tagsList.Margin = new Thickness(12, 0, 12, 0);
        tagsList.VerticalAlignment = VerticalAlignment.Center;
        // These templates are shared class members, so every row lays out and renders its version
        // tags the same way.
        tagsList.ItemsPanel = DependencyVersionsPanelTemplate;
        tagsList.ItemTemplate = DependencyVersionTagTemplate;

        var sizeText = new TextBlock();
        cellGrid.Children.Add(sizeText);
        Grid.SetColumn(sizeText, 3);
        sizeText.Classes.Add("DataTableCell");
        sizeText.Bind(TextBlock.TextProperty, new Binding("FormattedDownloads"));
        sizeText.Margin = new Thickness(12, 0, 12, 0);

        // Both action buttons are added after the open button, so they sit above it in z-order and
        // take clicks in their own area instead of triggering EditCommand.
        var downloadButton = new Button();
        rowGrid.Children.Add(downloadButton);
        Grid.SetColumn(downloadButton, 4);
        downloadButton.Classes.Add("RowActionButton");
        downloadButton.Bind(Button.CommandProperty, new Binding("DownloadCommand"));
        downloadButton.HorizontalAlignment = HorizontalAlignment.Right;
        downloadButton.VerticalAlignment = VerticalAlignment.Center;
        // Both buttons are right-aligned in the 86-pixel column. The 48-pixel right margin places
        // download to the left of delete, which sits 12 pixels from the edge. Download keeps that
        // spot even while delete is hidden.
        downloadButton.Margin = new Thickness(0, 0, 48, 0);
        downloadButton.Content = new MaterialIcon
        {
            Kind = MaterialIconKind.Download,
            Width = 16,
            Height = 16
        };

        var deleteButton = new Button();
        rowGrid.Children.Add(deleteButton);
        Grid.SetColumn(deleteButton, 4);
        deleteButton.Classes.Add("RowActionButton");
        deleteButton.Classes.Add("Danger");
        deleteButton.Bind(Button.CommandProperty, new Binding("DeleteCommand"));
        // Delete is shown only while CanModifyRelease is true.
        deleteButton.Bind(Visual.IsVisibleProperty, new Binding("CanModifyRelease"));
        deleteButton.HorizontalAlignment = HorizontalAlignment.Right;
        deleteButton.VerticalAlignment = VerticalAlignment.Center;
        deleteButton.Margin = new Thickness(0, 0, 12, 0);
        deleteButton.Content = new MaterialIcon
        {
            Kind = MaterialIconKind.Delete,
            Width = 16,
            Height = 16
        };

        // The divider is a sibling below the grid, not inside it, so it spans the full row width
        // regardless of the column layout.
        var divider = new Border();
        row.Children.Add(divider);
        divider.Classes.Add("DataTableRowDivider");

        return row;
    }
}
