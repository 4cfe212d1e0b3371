/*
 * Code-behind for the release form page that builds its list and combo box item visuals in code
 * instead of XAML. The constructor attaches these templates to named controls from the XAML. When
 * the DataContext becomes a ReleaseFormPageViewModel, it hands that view model delegates for
 * picking a folder, choosing a zip save path and copying text. The templates are static and shared
 * by every page instance, and each use builds a fresh control tree bound to the item's properties
 * by name.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Templates;
using Avalonia.Data;
using Avalonia.Data.Converters;
using Avalonia.Input;
using Avalonia.Input.Platform;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using CommunityToolkit.Mvvm.Input;
using Material.Icons;
using Material.Icons.Avalonia;
using CalveTro.Creator.ViewModels;
using CalveTro.Shared.Controls;
using System.IO;
using Avalonia.Platform.Storage;

namespace CalveTro.Creator.Views;

public partial class ReleaseFormPage : UserControl
{
    /// <summary>
    /// The icon is given by its numeric enum value, and only the remove button in each repository
    /// row uses it.
    /// </summary>
    private const MaterialIconKind RemoveIconKind = (MaterialIconKind)2375;

    internal static readonly FuncTemplate<Panel?> OptionsPanelTemplate =
        new(() => new StackPanel { Spacing = 5 });

    internal static readonly FuncDataTemplate<object> RepositoryOptionTemplate =
        new((_, _) => BuildRepositoryOption());

    internal static readonly FuncDataTemplate<object> GameVersionItemTemplate =
        new((_, _) => BuildGameVersionItem());

    internal static readonly FuncDataTemplate<object> GameVersionSelectionTemplate =
        new((_, _) => BuildGameVersionSelection());

    internal static readonly FuncDataTemplate<object> LabelItemTemplate =
        new((_, _) => BuildLabelItem());

    public ReleaseFormPage()
    {
        InitializeComponent();
        // XAML cannot reach these internal templates, so they are handed to the named controls here.
        RepositoryOptionsList.ItemsPanel = OptionsPanelTemplate;
        RepositoryOptionsList.ItemTemplate = RepositoryOptionTemplate;
        GameVersionsComboBox.ItemTemplate = GameVersionItemTemplate;
        GameVersionsComboBox.SelectedItemTemplate = GameVersionSelectionTemplate;
        // The chained assignment gives the dropdown entries and the closed box's shown selection
        // the same label template.
        ReleaseTypeComboBox.ItemTemplate = ReleaseTypeComboBox.SelectionBoxItemTemplate = LabelItemTemplate;
        // The item passed to the description template is ignored, and every description is
        // whatever StatusTemplate builds, cast to Control.
        SubmitStepsTimeline.DescriptionTemplate = new FuncDataTemplate<object>((_, _) => (Control)StatusTemplate.Build(null!));
        // This handler runs on every DataContext change, so a newly assigned view model gets fresh
        // delegates. Any other kind of context is skipped.
        DataContextChanged += (_, _) =>
        {
            if (DataContext is not ReleaseFormPageViewModel vm)
                return;
            vm.PickRepositoryFolderFunc = () => ImagePicker.PickFolderAsync(this);
            vm.PickPackageSavePathFunc = name => ImagePicker.PickZipSavePathAsync(this, name);
            // The null-forgiving operators assume the page is attached to a top level with a
            // clipboard when a copy is requested.
            vm.CopyTextFunc = text => TopLevel.GetTopLevel(this)!.Clipboard!.SetTextAsync(text);
        };
    }

    private static Control BuildRepositoryOption()
    {
        var option = new Border();
        option.Classes.Add("RepositoryOption");
        // The "Selected" style class follows the item's IsSelected value, so the whole row can be
        // styled as selected.
        option.BindClass("Selected", new Binding("IsSelected"), null);

        var layout = new Grid
        {
            ColumnDefinitions = new ColumnDefinitions("Auto,*,Auto"),
            ColumnSpacing = 8,
        };
        option.Child = layout;

        var selector = new RadioButton
        {
            GroupName = "ReleaseRepository",
            VerticalAlignment = VerticalAlignment.Center,
        };
        // Because the binding is two-way, clicking the radio button writes IsSelected back. The
        // shared GroupName unchecks the other rows' buttons.
        selector.Bind(ToggleButton.IsCheckedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay });
        layout.Children.Add(selector);

        var details = new Grid
        {
            RowDefinitions = new RowDefinitions("Auto,Auto"),
        };
        Grid.SetColumn(details, 1);
        layout.Children.Add(details);

        var nameBox = new TextBox
        {
            Padding = new Thickness(4, 1, 4, 1),
            MinHeight = 24,
            FontSize = 12,
        };
        // With the LostFocus trigger, Name is written once editing ends, not on every keystroke.
        nameBox.Bind(TextBox.TextProperty, new Binding("Name")
        {
            Mode = BindingMode.TwoWay,
            UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
        });
        // Binding to the resource observable lets the placeholder follow later changes to that
        // resource.
        nameBox.Bind(TextBox.PlaceholderTextProperty, nameBox.GetResourceObservable("ReleaseForm.RepositoryFolder.NamePlaceholder"));
        details.Children.Add(nameBox);

        var pathText = new TextBlock
        {
            TextTrimming = TextTrimming.CharacterEllipsis,
            Foreground = new ImmutableSolidColorBrush(0xFF888888),
            FontSize = 10,
            Margin = new Thickness(5, 2, 0, 0),
        };
        Grid.SetRow(pathText, 1);
        // Long paths are cut with an ellipsis, and the tooltip on the next line shows the full
        // path.
        pathText.Bind(TextBlock.TextProperty, new Binding("Path"));
        pathText.Bind(ToolTip.TipProperty, new Binding("Path"));
        details.Children.Add(pathText);

        var removeButton = new Button
        {
            VerticalAlignment = VerticalAlignment.Center,
            Content = new MaterialIcon
            {
                Kind = RemoveIconKind,
                Width = 15,
                Height = 15,
            },
        };
        Grid.SetColumn(removeButton, 2);
        removeButton.Classes.Add("RepositoryActionButton");
        // Each row's button runs that item's own DeleteCommand.
        removeButton.Bind(Button.CommandProperty, new Binding("DeleteCommand"));
        removeButton.Bind(AppToolTip.TipProperty, removeButton.GetResourceObservable("ReleaseForm.RepositoryFolder.Delete"));
        layout.Children.Add(removeButton);

        return option;
    }

    private static Control BuildGameVersionItem()
    {
        var text = new TextBlock();
        text.Bind(TextBlock.TextProperty, new Binding("Name"));
        // Group header entries get the "GameVersionHeader" class, so they can be styled apart from
        // the versions.
        text.BindClass("GameVersionHeader", new Binding("IsGroupHeader"), null);
        // The converter turns Indent into a left-only margin; an Indent of 12 gives "12,0,0,0".
        text.Bind(Layoutable.MarginProperty, new Binding("Indent") { Converter = new FuncValueConverter<int, Thickness>(i => new Thickness(i, 0, 0, 0)) });
        return text;
    }

    /// <summary>
    /// The closed combo box shows only the chosen name, without the indent or header styling used
    /// in the dropdown.
    /// </summary>
    private static Control BuildGameVersionSelection()
    {
        var text = new TextBlock();
        text.Bind(TextBlock.TextProperty, new Binding("Name"));
        return text;
    }

    /// <summary>
    /// Used for release type entries, both in the dropdown and as the shown selection, reading each
    /// item's Label.
    /// </summary>
    private static Control BuildLabelItem()
    {
        var text = new TextBlock
        {
            FontSize = 13,
            Foreground = new ImmutableSolidColorBrush(0xFFE6E6E6),
            VerticalAlignment = VerticalAlignment.Center,
        };
        text.Bind(TextBlock.TextProperty, new Binding("Label"));
        return text;
    }
}
