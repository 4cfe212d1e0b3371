/*
 * Backs a three-tab page for creating a project: pick a game, fill in general details and
 * categories, then choose a license, and submit through ApiService. State lives in observable
 * properties whose changes notify dependent computed properties and re-query CreateCommand, whose
 * CanExecute is CanCreateProject. SelectGame enables the later tabs and rebuilds the category
 * list. Category, subscription-tier and culture events rebuild their lists while keeping current
 * selections by id. On a successful submit the project is added to ProjectStore and passed to
 * OnProjectCreated, and Reset returns the page to its start state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Platform.Storage;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Creator.Models;
using CalveTro.Creator.Services;
using CalveTro.Shared.Controls;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;
using Avalonia;

namespace CalveTro.Creator.ViewModels;

public partial class ProjectCreatePageViewModel : ViewModelBase
{
    private readonly LocalizationService _localization = LocalizationService.Instance;

    private string _defaultCopyrightHolder = "";

    public System.Action? OnCancel { get; set; }
    public System.Action<Project>? OnProjectCreated { get; set; }
    public Action<ApiNotification>? ShowApiNotification { get; set; }
    /// <summary>
    /// A null result from this function leaves the current logo untouched.
    /// </summary>
    public Func<Task<PickedLogo?>>? PickLogoFunc { get; set; }

    public IReadOnlyList<GameEntry> AvailableGames => GameEntries;
    public ObservableCollection<CategoryViewModel> AvailableCategories { get; } = [];
    public IReadOnlyList<LicenseOption> AvailableLicenses { get; } = LicenseCatalog.Licenses;
    public ObservableCollection<SlideTabStripItem> TabItems { get; } = [];

    /// <summary>
    /// Index of the visible tab: 0 choose game, 1 general, 2 license, matching the order in which
    /// TabItems is built.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsChooseGameActive))]
    [NotifyPropertyChangedFor(nameof(IsGeneralActive))]
    [NotifyPropertyChangedFor(nameof(IsLicenseActive))]
    private int _activeTab;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsGameTabsEnabled))]
    private GameEntry? _selectedGame;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ProjectNameCharacterCount))]
    private string _projectName = "";
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AltNameCharacterCount))]
    private string _altName = "";
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SummaryCharacterCount))]
    private string _summary = "";
    /// <summary>
    /// RepoUrl is the only input that raises CanExecuteChanged through an attribute; the other
    /// inputs that CanCreateProject reads do it in their partial change hooks below.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(RepoUrlCharacterCount))]
    [NotifyPropertyChangedFor(nameof(IsRepoUrlInvalid))]
    [NotifyCanExecuteChangedFor(nameof(CreateCommand))]
    private string _repoUrl = "";
    /// <summary>
    /// Logo and LogoWebpBase64 are set together by PickLogo, and cleared together by Reset and by a
    /// 251 result code.
    /// </summary>
    [ObservableProperty]
    private Bitmap? _logo;
    [ObservableProperty]
    private string _logoWebpBase64 = "";
    [ObservableProperty]
    private bool _isLoadingCategories;
    [ObservableProperty]
    private SubscriptionTierSelectionOption? _selectedRequiredTier;
    [ObservableProperty]
    private bool _isCreating;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCustomLicenseSelected))]
    [NotifyPropertyChangedFor(nameof(AreCopyrightFieldsVisible))]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseContent))]
    [NotifyPropertyChangedFor(nameof(IsLicenseSummaryVisible))]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseSummary))]
    private LicenseOption? _selectedLicense;
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseContent))]
    private string _copyrightHolder = "";
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseContent))]
    private string _copyrightYear = "";
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseContent))]
    private string _customLicenseContent = "";

    public ObservableCollection<SubscriptionTierSelectionOption> AvailableRequiredTiers { get; } = [];

    /// <summary>
    /// Holds plain objects, so readers filter it with OfType&lt;CategoryViewModel&gt;;
    /// OnSelectedCategoriesChanged caps the selectable items at five.
    /// </summary>
    public AvaloniaList<object> SelectedCategories { get; } = [];

    public bool IsGameTabsEnabled => SelectedGame is not null;
    public bool IsChooseGameActive => ActiveTab == 0;
    public bool IsGeneralActive => ActiveTab == 1;
    public bool IsLicenseActive => ActiveTab == 2;
    /// <summary>
    /// Counter text, e.g. a 37-character name gives "37/100".
    /// </summary>
    public string ProjectNameCharacterCount => $"{ProjectName.Length}/{ProjectNameMaxLength}";
    public string AltNameCharacterCount => $"{AltName.Length}/{AltNameMaxLength}";
    public string SummaryCharacterCount => $"{Summary.Length}/{SummaryMaxLength}";
    public string RepoUrlCharacterCount => $"{RepoUrl.Length}/{RepoUrlMaxLength}";
    /// <summary>
    /// An empty value counts as valid, so the field is optional; see IsValidRepositoryUrl.
    /// </summary>
    public bool IsRepoUrlInvalid => !IsValidRepositoryUrl(RepoUrl);
    public bool IsCustomLicenseSelected => SelectedLicense?.IsCustom ?? false;
    public bool AreCopyrightFieldsVisible => !IsCustomLicenseSelected;
    /// <summary>
    /// Shown only for a non-custom license whose culture-specific summary is not blank.
    /// </summary>
    public bool IsLicenseSummaryVisible => SelectedLicense is not null && !IsCustomLicenseSelected && !string.IsNullOrWhiteSpace(DisplayedLicenseSummary);
    public string DisplayedLicenseSummary => LicenseCatalog.GetSummary(SelectedLicense, _localization.CurrentCulture.Name);
    /// <summary>
    /// A custom license shows the user's text as typed; any other is rendered from the catalog with
    /// the trimmed holder and year, so each change to those fields re-renders it.
    /// </summary>
    public string DisplayedLicenseContent => IsCustomLicenseSelected
        ? CustomLicenseContent
        : LicenseCatalog.RenderLicense(SelectedLicense, CopyrightHolder.Trim(), CopyrightYear.Trim());

    public ProjectCreatePageViewModel()
    {
        // Tab items must exist before anything runs OnSelectedGameChanged, which indexes
        // TabItems[1] and [2].
        RebuildTabHeaders();
        _localization.CultureChanged += OnCultureChanged;
        CategoryStore.CategoriesChanged += OnCategoriesChanged;
        SelectedCategories.CollectionChanged += OnSelectedCategoriesChanged;
        SubscriptionTierStore.TiersChanged += OnSubscriptionTiersChanged;
        // Runs with no tier selected yet, so the null id matches the built-in none option and
        // selects it.
        RebuildRequiredTiers();
        ResetLicenseFields();
    }

    /// <summary>
    /// Deselects the previous game's entry before marking the new one, so at most one entry shows
    /// as selected; picking the same game again still moves to the General tab and rebuilds
    /// categories.
    /// </summary>
    [RelayCommand]
    private async Task SelectGame(GameEntry game)
    {
        if (SelectedGame is not null && !ReferenceEquals(SelectedGame, game))
            SelectedGame.IsSelected = false;

        game.IsSelected = true;
        if (!ReferenceEquals(SelectedGame, game))
            SelectedGame = game;
        ActiveTab = 1;
        RebuildCategories();
    }

    [RelayCommand]
    private void SwitchTab(int tab)
    {
        // The Choose Game tab is always reachable; General and License only once a game is
        // selected.
        if (tab == 0 || IsGameTabsEnabled)
            ActiveTab = tab;
    }

    [RelayCommand]
    private async Task PickLogo()
    {
        if (PickLogoFunc is null)
            return;

        var result = await PickLogoFunc();
        if (result is not null)
        {
            Logo = result.Bitmap;
            LogoWebpBase64 = result.WebpBase64;
        }
    }

    [RelayCommand(CanExecute = nameof(CanCreateProject))]
    private async Task Create()
    {
        // Repeats guards from CanCreateProject; a missing stored token ends the command silently,
        // with no notification.
        if (SelectedGame is null || Logo is null)
            return;

        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token))
            return;

        var categoryIds = SelectedCategories
            .OfType<CategoryViewModel>()
            .Select(category => category.Id)
            .ToList();

        var name = ProjectName.Trim();
        var altName = string.IsNullOrWhiteSpace(AltName) ? null : AltName.Trim();
        var summary = Summary.Trim();
        var repoUrl = NullIfWhiteSpace(RepoUrl);
        // Category ids joined with commas, e.g. ids 3 and 7 give "3,7", passed as the logoRef
        // argument.
        var logoRef = string.Join(",", categoryIds);
        var licenseContent = BuildLicenseContent();
        var requiredTierId = SelectedRequiredTier?.Id;
        // Only levels 1 to 3 are kept; the none option has level 0, so it and any other level
        // yield null.
        var requiredTierLevel = SelectedRequiredTier?.TierLevel is >= 1 and <= 3
            ? SelectedRequiredTier.TierLevel
            : (int?)null;

        ProjectSubmissionResult result;
        // IsCreating disables CreateCommand through OnIsCreatingChanged, so a second click can't
        // start another request while this one awaits; the finally block re-enables it on every
        // path.
        IsCreating = true;
        try
        {
            result = await ApiService.CreateProjectAsync(
                token, name, altName, summary, repoUrl, logoRef, LogoWebpBase64, licenseContent, requiredTierId);
        }
        catch (Exception ex)
        {
            // A thrown exception becomes a local error result with code 500 and the exception
            // message, and the method returns without building a project.
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(ex.Message, 500, null),
                _localization.GetString("ProjectCreate.Notification.CreatedTitle"),
                _localization.GetString("ProjectCreate.Notification.CreateFailedTitle")));
            return;
        }
        finally
        {
            IsCreating = false;
        }

        // For result code 251 the logo is dropped from the form, and the project built below gets
        // no bitmap.
        if (result.Code == 251)
        {
            Logo = null;
            LogoWebpBase64 = "";
        }

        // Creation and update times share this one local timestamp; downloads start at zero.
        var now = DateTime.Now;
        var project = new Project
        {
            ProjectId = result.ProjectId,
            Name = name,
            AltName = altName,
            Game = SelectedGame.Name,
            Summary = summary,
            RepoUrl = repoUrl,
            LogoBitmap = result.Code == 251 ? null : Logo,
            LicenseName = licenseContent.Type,
            LicenseContent = licenseContent,
            RequiredTierId = requiredTierId,
            RequiredTierLevel = requiredTierLevel,
            CategoryIds = categoryIds,
            Status = result.Status,
            DateCreated = now,
            LastUpdated = now,
            Downloads = 0
        };

        var message = new ApiResult(
            result.Code,
            result.Code == 200
                ? string.Format(
                    _localization.GetString("ProjectCreate.Notification.CreatedMessage"),
                    project.Name)
                : result.Message,
            result.Data);
        // The project is stored locally and OnProjectCreated fires only for a success code; an
        // error code just shows the server's message. The localized success message is used just
        // for code 200.
        if (message.IsSuccess)
            ProjectStore.AddProject(project);
        ShowApiNotification?.Invoke(ApiNotification.FromResult(
            message,
            _localization.GetString("ProjectCreate.Notification.CreatedTitle"),
            _localization.GetString("ProjectCreate.Notification.CreateFailedTitle")));

        if (message.IsSuccess)
            OnProjectCreated?.Invoke(project);
    }

    [RelayCommand]
    private void Cancel() => OnCancel?.Invoke();

    /// <summary>
    /// Returns the page to its start state: first tab, no game, empty texts and logo, default
    /// license fields, no categories and the first tier, which is the none option. The closing
    /// NotifyCanExecuteChanged also covers properties that already held their reset value and so
    /// ran no change hook.
    /// </summary>
    public void Reset()
    {
        ActiveTab = 0;
        // Clearing IsSelected on every entry, not just SelectedGame, leaves no entry highlighted.
        foreach (var game in GameEntries)
            game.IsSelected = false;
        SelectedGame = null;
        ProjectName = "";
        AltName = "";
        Summary = "";
        RepoUrl = "";
        Logo = null;
        LogoWebpBase64 = "";
        ResetLicenseFields();
        SelectedCategories.Clear();
        SelectedRequiredTier = AvailableRequiredTiers.FirstOrDefault();
        CreateCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// The trimmed value is stored for later resets; the current field is filled only when blank,
    /// so text the user typed stays.
    /// </summary>
    public void SetDefaultCopyrightHolder(string value)
    {
        _defaultCopyrightHolder = value.Trim();
        if (string.IsNullOrWhiteSpace(CopyrightHolder))
            CopyrightHolder = _defaultCopyrightHolder;
    }

    /// <summary>
    /// Create is allowed only with a game, a non-blank name and summary, a repository URL that is
    /// empty or valid, a logo, at least one category, a license, custom text when the license is
    /// custom, and no request in flight.
    /// </summary>
    private bool CanCreateProject() =>
        SelectedGame is not null &&
        !string.IsNullOrWhiteSpace(ProjectName) &&
        !string.IsNullOrWhiteSpace(Summary) &&
        IsValidRepositoryUrl(RepoUrl) &&
        Logo is not null &&
        SelectedCategories.Count > 0 &&
        SelectedLicense is not null &&
        (!IsCustomLicenseSelected || !string.IsNullOrWhiteSpace(CustomLicenseContent)) &&
        !IsCreating;

    /// <summary>
    /// Type falls back to the "All Rights Reserved" id when no license is chosen; holder and year
    /// are sent only for catalog licenses, trimmed, or null when blank.
    /// </summary>
    private ProjectLicenseContent BuildLicenseContent()
    {
        return new ProjectLicenseContent
        {
            Type = SelectedLicense?.Id ?? "All Rights Reserved",
            Holder = IsCustomLicenseSelected ? null : NullIfWhiteSpace(CopyrightHolder),
            Year = IsCustomLicenseSelected ? null : NullIfWhiteSpace(CopyrightYear),
            Content = BuildLicenseContentText()
        };
    }

    /// <summary>
    /// License text is sent only for a custom license (the user's text) or for "All Rights
    /// Reserved" (the rendered text); every other catalog license sends null here and carries only
    /// its Type, holder and year.
    /// </summary>
    private string? BuildLicenseContentText()
    {
        if (IsCustomLicenseSelected)
            return NullIfWhiteSpace(CustomLicenseContent);

        return SelectedLicense?.Id == "All Rights Reserved"
            ? NullIfWhiteSpace(DisplayedLicenseContent)
            : null;
    }

    private void ResetLicenseFields()
    {
        // Prefers the "All Rights Reserved" entry; if the catalog lacks it, the first license, or
        // null for an empty catalog.
        SelectedLicense = LicenseCatalog.FindById("All Rights Reserved")
            ?? AvailableLicenses.FirstOrDefault();
        CopyrightHolder = _defaultCopyrightHolder;
        // The year is the current local year as text.
        CopyrightYear = DateTime.Now.Year.ToString();
        CustomLicenseContent = "";
    }

    private static string? NullIfWhiteSpace(string value)
    {
        // Example: "  abc " gives "abc", while "   " or "" gives null.
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    public static bool IsValidRepositoryUrl(string value)
    {
        var trimmed = value.Trim();
        if (trimmed.Length == 0)
            return true;

        if (!Uri.TryCreate(trimmed, UriKind.Absolute, out var uri) ||
            uri.Scheme is not ("http" or "https"))
        {
            return false;
        }

        // Lower-casing makes the host check case-insensitive; subdomains still don't match.
        var host = uri.Host.ToLowerInvariant();
        if (host is not ("github.com" or "gitee.com" or "codeberg.org"))
            return false;

        // Empty segments are dropped, so a trailing or doubled slash adds none: "/owner/repo/"
        // still counts as two.
        return uri.AbsolutePath
            .Split('/', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Length >= 2;
    }

    private void RebuildCategories()
    {
        // The chosen categories are carried over to the new items by id.
        var selectedIds = SelectedCategories.OfType<CategoryViewModel>().Select(category => category.Id).ToHashSet();
        // New CategoryViewModel instances replace the old ones, so selections must be restored by
        // id rather than by reference; clearing SelectedCategories runs
        // OnSelectedCategoriesChanged, as does each Add below.
        AvailableCategories.Clear();
        SelectedCategories.Clear();
        foreach (var option in CategoryStore.GetCategories())
        {
            // Each item gets its icon from LoadCategoryIcon, which yields null when the asset
            // can't be loaded.
            var category = new CategoryViewModel(option, LoadCategoryIcon(option.Id));
            AvailableCategories.Add(category);
            if (selectedIds.Contains(option.Id))
                SelectedCategories.Add(category);
        }
    }

    private void OnSubscriptionTiersChanged(object? sender, EventArgs e)
    {
        RebuildRequiredTiers();
    }

    private void RebuildRequiredTiers()
    {
        // Read before the list is cleared, so the same tier can be selected again after the
        // rebuild.
        var selectedTierId = SelectedRequiredTier?.Id;
        AvailableRequiredTiers.Clear();
        // The first entry is always the none option (null id, level 0, enabled, localized label),
        // so index 0 below always exists.
        AvailableRequiredTiers.Add(new SubscriptionTierSelectionOption(
            null,
            _localization.GetString("ProjectCreate.SubscriptionTier.None"),
            0,
            true));

        foreach (var tier in SubscriptionTierStore.GetTiers())
            AvailableRequiredTiers.Add(new SubscriptionTierSelectionOption(tier.Id, tier.Title, tier.TierLevel, tier.IsEnabled));

        // If the previously selected id is gone, selection falls back to the none option at index
        // 0; a null id matches the none option directly.
        SelectedRequiredTier = AvailableRequiredTiers.FirstOrDefault(tier => tier.Id == selectedTierId) ??
            AvailableRequiredTiers[0];
    }

    /// <summary>
    /// Tab headers and the none label are rebuilt in the new language; the license summary depends
    /// on the culture name, which raises no change of its own, so both summary properties are
    /// notified here.
    /// </summary>
    private void OnCultureChanged(object? sender, EventArgs e)
    {
        RebuildTabHeaders();
        RebuildRequiredTiers();
        OnPropertyChanged(nameof(DisplayedLicenseSummary));
        OnPropertyChanged(nameof(IsLicenseSummaryVisible));
    }

    private void OnCategoriesChanged(object? sender, EventArgs e)
    {
        RebuildCategories();
    }

    private void RebuildTabHeaders()
    {
        // The three items are created once, with only the first enabled; later calls just refresh
        // the headers, and OnSelectedGameChanged enables tabs 1 and 2.
        if (TabItems.Count == 0)
        {
            TabItems.Add(new SlideTabStripItem { IsEnabled = true });
            TabItems.Add(new SlideTabStripItem { IsEnabled = false });
            TabItems.Add(new SlideTabStripItem { IsEnabled = false });
        }

        TabItems[0].Header = _localization.GetString("ProjectCreate.Tab.ChooseGame");
        TabItems[1].Header = _localization.GetString("ProjectCreate.Tab.General");
        TabItems[2].Header = _localization.GetString("ProjectCreate.Tab.License");
    }

    private void OnSelectedCategoriesChanged(
        object? sender,
        NotifyCollectionChangedEventArgs e)
    {
        // At five selected categories, every unselected item becomes non-selectable while selected
        // ones stay selectable so they can be removed; below five all are selectable again.
        bool atMax = SelectedCategories.Count >= 5;
        foreach (var category in AvailableCategories)
            category.IsSelectable = !atMax || SelectedCategories.Contains(category);

        CreateCommand.NotifyCanExecuteChanged();
    }

    partial void OnActiveTabChanged(int value)
    {
        CreateCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Tabs 1 and 2 are enabled exactly when a game is selected, including when Reset sets it back
    /// to null.
    /// </summary>
    partial void OnSelectedGameChanged(GameEntry? value)
    {
        bool hasGame = value is not null;
        TabItems[1].IsEnabled = hasGame;
        TabItems[2].IsEnabled = hasGame;
        CreateCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// This and the similar hooks re-query CreateCommand because CanCreateProject reads these
    /// properties and they carry no NotifyCanExecuteChangedFor attribute.
    /// </summary>
    partial void OnProjectNameChanged(string value)
    {
        CreateCommand.NotifyCanExecuteChanged();
    }

    partial void OnSummaryChanged(string value)
    {
        CreateCommand.NotifyCanExecuteChanged();
    }

    partial void OnLogoChanged(Bitmap? value)
    {
        CreateCommand.NotifyCanExecuteChanged();
    }

    partial void OnLogoWebpBase64Changed(string value)
    {
        CreateCommand.NotifyCanExecuteChanged();
    }

    partial void OnIsCreatingChanged(bool value)
    {
        CreateCommand.NotifyCanExecuteChanged();
    }

    partial void OnSelectedLicenseChanged(LicenseOption? value)
    {
        CreateCommand.NotifyCanExecuteChanged();
    }

    partial void OnCustomLicenseContentChanged(string value)
    {
        CreateCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Icons are looked up by category id, e.g. id 12 maps to .../WowAddonCategories/12.png; any
    /// failure gives null, so one missing asset doesn't stop the list from building.
    /// </summary>
    private static Bitmap? LoadCategoryIcon(int categoryId)
    {
        try
        {
            return ProjectListPageViewModel.LoadBitmap(
                $"avares://CalveTro.Creator/Assets/WowAddonCategories/{categoryId}.png");
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Static fields initialize in textual order, so these bitmaps must stay above GameEntries,
    /// which reads them.
    /// </summary>
    private static readonly Bitmap WorldOfWarcraftIcon =
        ProjectListPageViewModel.LoadBitmap(WorldOfWarcraftIconUri);
    private static readonly Bitmap WorldOfWarcraftCover =
        ProjectListPageViewModel.LoadBitmap(WorldOfWarcraftCoverUri);

    /// <summary>
    /// The single game offered on the first tab, exposed as AvailableGames; its entries carry the
    /// IsSelected flag that SelectGame and Reset change.
    /// </summary>
    private static readonly GameEntry[] GameEntries =
    [
        new(WorldOfWarcraftName, WorldOfWarcraftIcon, WorldOfWarcraftCover)
    ];

    /// <summary>
    /// Used here only to build the counter strings; nothing in this class cuts input to these
    /// lengths.
    /// </summary>
    public const int ProjectNameMaxLength = 100;
    public const int AltNameMaxLength = 100;
    public const int SummaryMaxLength = 200;
    public const int RepoUrlMaxLength = 255;

    private const string WorldOfWarcraftName = "World of Warcraft";
    private const string WorldOfWarcraftIconUri = "avares://CalveTro.Creator/Assets/Games/Icons/WorldOfWarcraft.png";
    private const string WorldOfWarcraftCoverUri = "avares://CalveTro.Creator/Assets/Games/Covers/WorldOfWarcraft.png";
}
