/*
 * Builds the project creation page in code: a header with Create and Cancel commands, a tab strip,
 * and three overlapping panels for game choice, general details and licence. Each panel shows or
 * hides through a flag in the view model. Controls bind by path to the inherited DataContext, so
 * the page holds no data of its own. Text fields bind two-way and update on each change, and
 * labels come from resource keys through BindResource. BuildLayout is the entry point. It adds the
 * page styles first, then builds each section, and attaches the name scope only after every named
 * control has been registered.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Media.Immutable;
using Avalonia.Styling;
using Material.Icons;
using Material.Icons.Avalonia;
using CalveTro.Shared.Controls;
using Ursa.Controls;
using CalveTro.Creator.Models;
using CalveTro.Creator.ViewModels;

namespace CalveTro.Creator.Views
{
    public partial class ProjectCreatePage : UserControl
    {
        private void BuildLayout()
        {
            // One scope collects the controls that must be findable by name. It is passed into
            // CreateDetails so the categories box can register itself before the scope is attached
            // and completed below.
            var nameScope = new NameScope();

            // Styles go on this control before its children exist. The FieldHint, CharacterCount,
            // GameCard and LicenseSummaryCard classes used by the builders below therefore already
            // match when those elements enter the tree.
            AddStyles();

            // Row 0 is the header and row 1 the tab strip, both sized to their content. Row 2
            // takes all the remaining height, so the scrolling panels and the licence text boxes
            // can fill the page.
            var root = new Grid
            {
                RowDefinitions = new RowDefinitions("Auto,Auto,*"),
                Margin = new Thickness(20)
            };
            Content = root;

            var header = CreateHeader();
            Grid.SetRow(header, 0);
            root.Children.Add(header);

            var tabStrip = new SlideTabStrip { Margin = new Thickness(0, 14, 0, 0) };
            Grid.SetRow(tabStrip, 1);
            // TwoWay lets a click on the strip write ActiveTab back to the view model, which flips
            // the visibility flags that the three body panels bind to.
            tabStrip.Bind(SlideTabStrip.ActiveTabProperty, new Binding("ActiveTab") { Mode = BindingMode.TwoWay });
            tabStrip.Bind(SlideTabStrip.ItemsSourceProperty, new Binding("TabItems"));
            root.Children.Add(tabStrip);

            // The three sections share the single cell of this grid and overlap. Which one appears
            // is decided only by IsChooseGameActive, IsGeneralActive and IsLicenseActive in the
            // view model.
            var body = new Grid { Margin = new Thickness(0, 18, 0, 0) };
            Grid.SetRow(body, 2);
            root.Children.Add(body);

            body.Children.Add(CreateGameSelection());
            body.Children.Add(CreateDetails(nameScope));
            body.Children.Add(CreateLicenseSection());

            // Completing locks the scope, and Avalonia's NameScope rejects a Register call made
            // after Complete. So this must come after every builder that registers a name.
            NameScope.SetNameScope(this, nameScope);
            nameScope.Complete();
        }

        private void AddStyles()
        {
            // Each style matches descendants of this page by type plus class, so a TextBlock picks
            // up these setters only once a builder adds the "FieldHint" class to it.
            var fieldHint = new Style(x => x.OfType<TextBlock>().Class("FieldHint"));
            fieldHint.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11d));
            fieldHint.Setters.Add(new Setter(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(0xFF777777)));
            Styles.Add(fieldHint);

            var characterCount = new Style(x => x.OfType<TextBlock>().Class("CharacterCount"));
            characterCount.Setters.Add(new Setter(TextBlock.FontSizeProperty, 11d));
            characterCount.Setters.Add(new Setter(TextBlock.ForegroundProperty, new ImmutableSolidColorBrush(0xFF777777)));
            // Right and centre alignment keep the count pinned to the end of the hint row's Auto
            // column, level with the hint text.
            characterCount.Setters.Add(new Setter(Layoutable.HorizontalAlignmentProperty, HorizontalAlignment.Right));
            characterCount.Setters.Add(new Setter(Layoutable.VerticalAlignmentProperty, VerticalAlignment.Center));
            Styles.Add(characterCount);

            var gameCard = new Style(x => x.OfType<Button>().Class("GameCard"));
            // The theme is looked up by key as a dynamic resource. Game card buttons therefore
            // take whatever "BorderlessButton" theme the resources provide and follow it if it
            // changes.
            gameCard.Setters.Add(new Setter(StyledElement.ThemeProperty, new DynamicResourceExtension("BorderlessButton")));
            gameCard.Setters.Add(new Setter(TemplatedControl.CornerRadiusProperty, new CornerRadius(2)));
            // Clipping together with zero padding lets the card's content reach its edges while
            // keeping it inside the card's bounds.
            gameCard.Setters.Add(new Setter(Visual.ClipToBoundsProperty, true));
            gameCard.Setters.Add(new Setter(TemplatedControl.PaddingProperty, new Thickness(0)));
            Styles.Add(gameCard);

            var licenseSummaryCard = new Style(x => x.OfType<Border>().Class("LicenseSummaryCard"));
            licenseSummaryCard.Setters.Add(new Setter(Border.BackgroundProperty, new ImmutableSolidColorBrush(0xFF303030)));
            licenseSummaryCard.Setters.Add(new Setter(Border.CornerRadiusProperty, new CornerRadius(6)));
            licenseSummaryCard.Setters.Add(new Setter(Decorator.PaddingProperty, new Thickness(14)));
            Styles.Add(licenseSummaryCard);
        }

        private static DockPanel CreateHeader()
        {
            // A DockPanel stretches its last child into the space left over. The action buttons
            // are therefore docked right and added first, and the title, added last, takes the
            // remaining width on the left.
            var header = new DockPanel();

            var actions = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
            DockPanel.SetDock(actions, Dock.Right);
            header.Children.Add(actions);

            var createButton = new Button { Padding = new Thickness(16, 7, 16, 7), FontSize = 13 };
            BindResource(createButton, ContentControl.ContentProperty, "Action.Create");
            BindResource(createButton, StyledElement.ThemeProperty, "SolidButton");
            createButton.Classes.Add("Primary");
            createButton.Bind(Button.CommandProperty, new Binding("CreateCommand"));
            actions.Children.Add(createButton);

            var cancelButton = new Button { Padding = new Thickness(16, 7, 16, 7), FontSize = 13 };
            BindResource(cancelButton, ContentControl.ContentProperty, "Action.Cancel");
            cancelButton.Bind(Button.CommandProperty, new Binding("CancelCommand"));
            actions.Children.Add(cancelButton);

            var title = new TextBlock
            {
                FontSize = 22,
                FontWeight = FontWeight.Bold,
                Foreground = new ImmutableSolidColorBrush(0xFFEFEFEF),
                VerticalAlignment = VerticalAlignment.Center
            };
            BindResource(title, TextBlock.TextProperty, "ProjectCreate.Title");
            header.Children.Add(title);

            return header;
        }

        private ScrollViewer CreateGameSelection()
        {
            // Horizontal scrolling is disabled so the items panel is measured against the viewport
            // width instead of an unlimited width, which keeps the game cards inside the visible
            // area.
            var scrollViewer = new ScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled
            };
            scrollViewer.Bind(Visual.IsVisibleProperty, new Binding("IsChooseGameActive"));

            // The panel and card templates are members of this class. The list itself is whatever
            // collection AvailableGames holds.
            var games = new ItemsControl
            {
                ItemsPanel = GamesPanelTemplate,
                ItemTemplate = GameCardTemplate
            };
            games.Bind(ItemsControl.ItemsSourceProperty, new Binding("AvailableGames"));
            scrollViewer.Content = games;

            return scrollViewer;
        }

        private ScrollViewer CreateDetails(INameScope nameScope)
        {
            var scrollViewer = new ScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled
            };
            scrollViewer.Bind(Visual.IsVisibleProperty, new Binding("IsGeneralActive"));

            // The 7*,3* split gives the fields 70 percent of the width, for example 700 of 1000
            // pixels. Nothing is placed in the second column, so it only keeps the form narrower
            // than the page.
            var grid = new Grid { ColumnDefinitions = new ColumnDefinitions("7*,3*") };
            scrollViewer.Content = grid;

            var fields = new StackPanel { Spacing = 20 };
            Grid.SetColumn(fields, 0);
            grid.Children.Add(fields);

            // Each call passes the header and hint resource keys, the view-model path of the
            // character count, the path of the text, and a MaxLength. The first two pass default,
            // which is a zero margin under the hint row.
            fields.Children.Add(CreateTextField("ProjectCreate.Field.ProjectName", "ProjectCreate.Hint.ProjectName",
                "ProjectNameCharacterCount", "ProjectName", 100, default));
            fields.Children.Add(CreateTextField("ProjectCreate.Field.AltName", "ProjectCreate.Hint.AltName",
                "AltNameCharacterCount", "AltName", 100, default));
            // Summary allows 200 characters instead of 100 and gets a 4-pixel gap below its hint
            // row.
            fields.Children.Add(CreateTextField("ProjectCreate.Field.Summary", "ProjectCreate.Hint.Summary",
                "SummaryCharacterCount", "Summary", 200, new Thickness(0, 0, 0, 4)));

            fields.Children.Add(CreateLogoField());
            fields.Children.Add(CreateCategoriesField(nameScope));
            fields.Children.Add(CreateRepoUrlField());
            fields.Children.Add(CreateRequiredTierField());

            return scrollViewer;
        }

        private static StackPanel CreateLogoField()
        {
            var field = new StackPanel { Spacing = 4 };
            field.Children.Add(CreateSectionHeader("ProjectCreate.Field.Logo"));

            // The whole row is one stretched button, so a click on the preview or on the text runs
            // PickLogoCommand.
            var logoButton = new Button
            {
                Padding = new Thickness(5),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                HorizontalContentAlignment = HorizontalAlignment.Stretch
            };
            logoButton.Bind(Button.CommandProperty, new Binding("PickLogoCommand"));
            field.Children.Add(logoButton);

            // Column 0 is 80 pixels wide and holds the 60 by 60 preview centred, leaving 10 pixels
            // on each side. Column 1 is a fixed 16-pixel gap, and column 2 takes the rest for the
            // text.
            var logoGrid = new Grid { ColumnDefinitions = new ColumnDefinitions("80,16,*") };
            logoButton.Content = logoGrid;

            var preview = new Border
            {
                Width = 60,
                Height = 60,
                CornerRadius = new CornerRadius(7),
                ClipToBounds = true,
                Background = new ImmutableSolidColorBrush(0xFF3A3A3A),
                HorizontalAlignment = HorizontalAlignment.Center
            };
            Grid.SetColumn(preview, 0);
            logoGrid.Children.Add(preview);

            var previewContent = new Grid();
            preview.Child = previewContent;

            // UniformToFill scales the image to cover the whole square and crops the overflow,
            // which the preview Border clips at its edges.
            var logoImage = new Image { Stretch = Stretch.UniformToFill };
            logoImage.Bind(Image.SourceProperty, new Binding("Logo"));
            // High-quality interpolation matters here because a picked image is scaled to fit the
            // 60-pixel preview.
            RenderOptions.SetBitmapInterpolationMode(logoImage, BitmapInterpolationMode.HighQuality);
            // The image and the placeholder icon share one cell and use opposite null checks on
            // Logo, so exactly one of them shows.
            logoImage.Bind(Visual.IsVisibleProperty, new Binding("Logo") { Converter = ObjectConverters.IsNotNull });
            previewContent.Children.Add(logoImage);

            var placeholderIcon = new MaterialIcon
            {
                Kind = MaterialIconKind.ImagePlus,
                Width = 24,
                Height = 24,
                Foreground = new ImmutableSolidColorBrush(0xFF8C8C8C),
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
            placeholderIcon.Bind(Visual.IsVisibleProperty, new Binding("Logo") { Converter = ObjectConverters.IsNull });
            previewContent.Children.Add(placeholderIcon);

            var logoText = new StackPanel { Spacing = 4, VerticalAlignment = VerticalAlignment.Center };
            Grid.SetColumn(logoText, 2);
            logoGrid.Children.Add(logoText);

            var upload = new TextBlock
            {
                Foreground = new ImmutableSolidColorBrush(0xFFDCDCDC),
                FontSize = 13
            };
            BindResource(upload, TextBlock.TextProperty, "ProjectCreate.Logo.Upload");
            logoText.Children.Add(upload);

            logoText.Children.Add(CreateFieldHint("ProjectCreate.Logo.SizeHint"));
            logoText.Children.Add(CreateFieldHint("ProjectCreate.Logo.ContentHint"));

            return field;
        }

        private StackPanel CreateCategoriesField(INameScope nameScope)
        {
            var field = new StackPanel { Spacing = 4 };
            field.Children.Add(CreateSectionHeader("ProjectCreate.Field.Categories"));

            var categoriesHint = CreateFieldHint("ProjectCreate.Hint.Categories");
            // The "!" prefix negates the bound value, so the normal hint and the loading text swap
            // places while IsLoadingCategories is true.
            categoriesHint.Bind(Visual.IsVisibleProperty, new Binding("!IsLoadingCategories"));
            field.Children.Add(categoriesHint);

            var categoriesLoading = CreateFieldHint("ProjectCreate.Categories.Loading");
            categoriesLoading.Bind(Visual.IsVisibleProperty, new Binding("IsLoadingCategories"));
            field.Children.Add(categoriesLoading);

            // The Name property and the Register call below both use "CategoriesComboBox". The
            // registration makes the box findable through the page's name scope once BuildLayout
            // attaches it.
            var categoriesComboBox = new MultiComboBox
            {
                Name = "CategoriesComboBox",
                MaxDropDownHeight = 260,
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            nameScope.Register("CategoriesComboBox", categoriesComboBox);
            categoriesComboBox.Bind(ItemsControl.ItemsSourceProperty, new Binding("AvailableCategories"));
            categoriesComboBox.Bind(MultiComboBox.SelectedItemsProperty, new Binding("SelectedCategories"));
            BindResource(categoriesComboBox, MultiComboBox.PlaceholderTextProperty, "ProjectCreate.Categories.Placeholder");

            // The container theme builds on the application's MultiComboBoxItem theme, looked up
            // by its type key, so items keep the standard look. If no such resource is found,
            // BasedOn is null and only the setter below applies.
            var itemTheme = new ControlTheme(typeof(MultiComboBoxItem))
            {
                BasedOn = Application.Current?.FindResource(typeof(MultiComboBoxItem)) as ControlTheme
            };
            // The binding in the setter resolves against each container's own data item. Any
            // category whose IsSelectable is false therefore appears in the list but cannot be
            // picked.
            itemTheme.Setters.Add(new Setter(InputElement.IsEnabledProperty, new Binding("IsSelectable")));
            categoriesComboBox.ItemContainerTheme = itemTheme;

            categoriesComboBox.ItemTemplate = IconItemTemplate;
            categoriesComboBox.SelectedItemTemplate = IconSelectionTemplate;
            field.Children.Add(categoriesComboBox);

            return field;
        }

        private static StackPanel CreateRepoUrlField()
        {
            var field = new StackPanel { Spacing = 4 };
            field.Children.Add(CreateSectionHeader("ProjectCreate.Field.RepoUrl"));
            // The repository URL field is built here rather than through CreateTextField so it can
            // carry a placeholder and an error line. Its count still comes from
            // RepoUrlCharacterCount.
            field.Children.Add(CreateHintRow("ProjectCreate.Hint.RepoUrl", "RepoUrlCharacterCount", default));

            var repoUrlBox = new TextBox
            {
                MaxLength = 255,
                PlaceholderText = "https://github.com/owner/repository"
            };
            repoUrlBox.Bind(TextBox.TextProperty, CreateTwoWayBinding("RepoUrl"));
            field.Children.Add(repoUrlBox);

            // The local Foreground set on the next line overrides the FieldHint style's colour,
            // because a local value has higher priority than a style setter. The style's font size
            // of 11 still applies.
            var repoUrlError = CreateFieldHint("ProjectCreate.Validation.RepoUrl");
            repoUrlError.Foreground = new ImmutableSolidColorBrush(0xFFD96A6A);
            // The error line is shown only while the view model reports IsRepoUrlInvalid. It
            // neither hides the text box nor stops typing.
            repoUrlError.Bind(Visual.IsVisibleProperty, new Binding("IsRepoUrlInvalid"));
            field.Children.Add(repoUrlError);

            return field;
        }

        private StackPanel CreateRequiredTierField()
        {
            var field = new StackPanel { Spacing = 4 };
            field.Children.Add(CreateSectionHeader("ProjectCreate.Field.RequiredTier"));
            field.Children.Add(CreateFieldHint("ProjectCreate.Hint.RequiredTier"));

            // Both templates are members of this class. The open list uses one for its entries,
            // and the closed box uses the other for the current pick.
            var tierComboBox = new ComboBox
            {
                MaxDropDownHeight = 260,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                ItemTemplate = BadgeItemTemplate,
                SelectionBoxItemTemplate = SelectedBadgeItemTemplate
            };
            tierComboBox.Bind(ItemsControl.ItemsSourceProperty, new Binding("AvailableRequiredTiers"));
            // TwoWay writes the user's pick back to SelectedRequiredTier.
            tierComboBox.Bind(SelectingItemsControl.SelectedItemProperty, new Binding("SelectedRequiredTier") { Mode = BindingMode.TwoWay });
            field.Children.Add(tierComboBox);

            return field;
        }

        private Grid CreateLicenseSection()
        {
            // This uses the same 7*,3* split as the details panel, but here the narrow column
            // holds the licence summary card.
            var section = new Grid { ColumnDefinitions = new ColumnDefinitions("7*,3*") };
            section.Bind(Visual.IsVisibleProperty, new Binding("IsLicenseActive"));

            var form = new Grid
            {
                RowDefinitions = new RowDefinitions("Auto,Auto,*"),
                RowSpacing = 18
            };
            Grid.SetColumn(form, 0);
            section.Children.Add(form);

            var licenseField = new StackPanel { Spacing = 4 };
            Grid.SetRow(licenseField, 0);
            licenseField.Children.Add(CreateSectionHeader("ProjectCreate.Field.License"));
            var licenseComboBox = new ComboBox
            {
                MaxDropDownHeight = 260,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                ItemTemplate = TaggedItemTemplate,
                SelectionBoxItemTemplate = new FuncDataTemplate<object>((_, _) => BuildItemRow())
            };
            licenseComboBox.Bind(ItemsControl.ItemsSourceProperty, new Binding("AvailableLicenses"));
            // TwoWay writes the chosen licence back to SelectedLicense, and that choice drives
            // AreCopyrightFieldsVisible, IsCustomLicenseSelected and the summary bindings.
            licenseComboBox.Bind(SelectingItemsControl.SelectedItemProperty, new Binding("SelectedLicense") { Mode = BindingMode.TwoWay });
            licenseField.Children.Add(licenseComboBox);
            form.Children.Add(licenseField);

            // Columns *,16,* split the width evenly around a 16-pixel gap, for example 292 pixels
            // each out of 600.
            var copyright = new Grid { ColumnDefinitions = new ColumnDefinitions("*,16,*") };
            Grid.SetRow(copyright, 1);
            // The holder and year boxes are hidden as a pair when AreCopyrightFieldsVisible is
            // false. Hiding them leaves their bound values in the view model untouched.
            copyright.Bind(Visual.IsVisibleProperty, new Binding("AreCopyrightFieldsVisible"));
            form.Children.Add(copyright);

            var holderField = new StackPanel { Spacing = 4 };
            Grid.SetColumn(holderField, 0);
            holderField.Children.Add(CreateSectionHeader("ProjectCreate.Field.CopyrightHolder"));
            var holderBox = new TextBox();
            holderBox.Bind(TextBox.TextProperty, CreateTwoWayBinding("CopyrightHolder"));
            holderField.Children.Add(holderBox);
            copyright.Children.Add(holderField);

            var yearField = new StackPanel { Spacing = 4 };
            Grid.SetColumn(yearField, 2);
            yearField.Children.Add(CreateSectionHeader("ProjectCreate.Field.CopyrightYear"));
            var yearBox = new TextBox();
            yearBox.Bind(TextBox.TextProperty, CreateTwoWayBinding("CopyrightYear"));
            yearField.Children.Add(yearBox);
            copyright.Children.Add(yearField);

            // Row 0 holds the section header, and row 1 holds both licence boxes, which stretch to
            // fill the form's last row.
            var content = new Grid
            {
                RowDefinitions = new RowDefinitions("Auto,*"),
                RowSpacing = 4
            };
            Grid.SetRow(content, 2);
            form.Children.Add(content);

            content.Children.Add(CreateSectionHeader("ProjectCreate.Field.LicenseContent"));

            // The read-only box and the editable box occupy the same row, and only one is visible,
            // depending on IsCustomLicenseSelected. A predefined licence therefore shows fixed text, while
            // a custom licence edits CustomLicenseContent.
            var licenseText = CreateLicenseTextBox();
            licenseText.Bind(TextBox.TextProperty, new Binding("DisplayedLicenseContent"));
            // Read-only keeps the fixed licence text selectable but stops the user from changing
            // it.
            licenseText.IsReadOnly = true;
            licenseText.Bind(Visual.IsVisibleProperty, new Binding("!IsCustomLicenseSelected"));
            content.Children.Add(licenseText);

            var customLicenseText = CreateLicenseTextBox();
            customLicenseText.Bind(TextBox.TextProperty, CreateTwoWayBinding("CustomLicenseContent"));
            customLicenseText.Bind(Visual.IsVisibleProperty, new Binding("IsCustomLicenseSelected"));
            content.Children.Add(customLicenseText);

            // A left margin of 24 separates the card from the form. Top alignment keeps the card
            // sized to its text instead of stretching it down the column.
            var summaryCard = new Border
            {
                Margin = new Thickness(24, 0, 2, 0),
                VerticalAlignment = VerticalAlignment.Top
            };
            Grid.SetColumn(summaryCard, 1);
            summaryCard.Classes.Add("LicenseSummaryCard");
            // The summary card is hidden whenever IsLicenseSummaryVisible is false.
            summaryCard.Bind(Visual.IsVisibleProperty, new Binding("IsLicenseSummaryVisible"));
            section.Children.Add(summaryCard);

            var summaryPanel = new StackPanel { Spacing = 8 };
            summaryCard.Child = summaryPanel;

            var summaryTitle = new TextBlock
            {
                FontSize = 12,
                FontWeight = FontWeight.Bold
            };
            BindResource(summaryTitle, TextBlock.TextProperty, "ProjectCreate.LicenseSummary.Title");
            // The title brush comes from the AppAccentBrush resource, so it follows that resource
            // rather than a fixed colour.
            BindResource(summaryTitle, TextBlock.ForegroundProperty, "AppAccentBrush");
            summaryPanel.Children.Add(summaryTitle);

            var summaryText = new TextBlock
            {
                Foreground = new ImmutableSolidColorBrush(0xFFDCDCDC),
                FontSize = 12,
                LineHeight = 18,
                TextWrapping = TextWrapping.Wrap
            };
            // The summary text comes from the view model and wraps within the card's width, while
            // the notice below is a resource string.
            summaryText.Bind(TextBlock.TextProperty, new Binding("DisplayedLicenseSummary"));
            summaryPanel.Children.Add(summaryText);

            var summaryNotice = new TextBlock
            {
                Foreground = new ImmutableSolidColorBrush(0xFF999999),
                FontSize = 11,
                LineHeight = 16,
                TextWrapping = TextWrapping.Wrap
            };
            BindResource(summaryNotice, TextBlock.TextProperty, "ProjectCreate.LicenseSummary.Notice");
            summaryPanel.Children.Add(summaryNotice);

            return section;
        }

        /// <summary>
        /// Each licence box is placed in row 1 of the caller's content grid, under the header. Both
        /// boxes share that row.
        /// </summary>
        private static TextBox CreateLicenseTextBox()
        {
            // AcceptsReturn with wrapping makes this a multi-line editor. Top-aligned content
            // starts the text at the top-left of the stretched box.
            var textBox = new TextBox
            {
                AcceptsReturn = true,
                TextWrapping = TextWrapping.Wrap,
                HorizontalContentAlignment = HorizontalAlignment.Left,
                VerticalContentAlignment = VerticalAlignment.Top,
                VerticalAlignment = VerticalAlignment.Stretch
            };
            Grid.SetRow(textBox, 1);
            return textBox;
        }

        /// <summary>
        /// Stacks a header, a hint row with a live count, and a length-limited text box, in that
        /// order. maxLength stops input beyond its value, for example at 100 characters for
        /// ProjectName. The count path names a view-model property that the row only displays.
        /// </summary>
        private static StackPanel CreateTextField(string headerKey, string hintKey, string countPath, string textPath, int maxLength, Thickness hintRowMargin)
        {
            var field = new StackPanel { Spacing = 4 };
            field.Children.Add(CreateSectionHeader(headerKey));
            field.Children.Add(CreateHintRow(hintKey, countPath, hintRowMargin));

            var textBox = new TextBox { MaxLength = maxLength };
            textBox.Bind(TextBox.TextProperty, CreateTwoWayBinding(textPath));
            field.Children.Add(textBox);

            return field;
        }

        private static SectionHeader CreateSectionHeader(string key)
        {
            // The 4-pixel bottom margin adds to the parent StackPanel's spacing, so each header
            // sits slightly further from the hint below it.
            var header = new SectionHeader { Margin = new Thickness(0, 0, 0, 4) };
            BindResource(header, SectionHeader.TextProperty, key);
            return header;
        }

        private static Grid CreateHintRow(string hintKey, string countPath, Thickness margin)
        {
            // The hint takes the * column and the count the Auto column. The count stays as wide
            // as its text at the right end, and the hint gets everything else.
            var row = new Grid
            {
                ColumnDefinitions = new ColumnDefinitions("*,Auto"),
                Margin = margin
            };

            row.Children.Add(CreateFieldHint(hintKey));

            var count = new TextBlock();
            Grid.SetColumn(count, 1);
            count.Classes.Add("CharacterCount");
            // The count text is read from the view-model property named by countPath; this row
            // never computes it.
            count.Bind(TextBlock.TextProperty, new Binding(countPath));
            row.Children.Add(count);

            return row;
        }

        private static TextBlock CreateFieldHint(string key)
        {
            var hint = new TextBlock();
            hint.Classes.Add("FieldHint");
            BindResource(hint, TextBlock.TextProperty, key);
            return hint;
        }

        /// <summary>
        /// Every editable text box here uses this binding. PropertyChanged pushes each edit to the
        /// view model at once, so counts and validation flags bound elsewhere update while the user
        /// types.
        /// </summary>
        private static Binding CreateTwoWayBinding(string path)
        {
            return new Binding(path)
            {
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
        }

        /// <summary>
        /// GetResourceObservable resolves the key from the target's place in the tree and pushes a
        /// new value whenever the resource changes. Text, themes and brushes set this way update
        /// without rebuilding the page, and controls can be bound before they are added to the
        /// tree.
        /// </summary>
        private static void BindResource(Control target, AvaloniaProperty property, string key)
        {
            target.Bind(property, target.GetResourceObservable(key));
        }
    }
}
