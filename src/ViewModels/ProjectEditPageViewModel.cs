/*
 * Lets the user edit one existing project and save only the fields that changed. LoadProject
 * copies a Project into editable properties and records trimmed "original" values.
 * BuildProjectChanges compares the current values against those originals and builds a JSON update
 * object, which Save sends through ApiService and then adopts as the new originals. Screenshots,
 * dependency cards and releases load lazily the first time their tab becomes active. Each of these
 * areas uses an "attempted" flag and a version counter, so a reset or a newer load can discard
 * results that arrive late. Image edits are kept as pending adds and deleted indices and are
 * turned into ordered delete, rename and upload operations at save time.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Avalonia.Collections;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Creator.Models;
using CalveTro.Creator.Services;
using CalveTro.Shared.Controls;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.ViewModels;

public partial class ProjectEditPageViewModel : ViewModelBase
{
    /// <summary>
    /// These indices must match the order of the items that RebuildTabHeaders creates, and
    /// OnActiveTabChanged uses them to pick a lazy loader. The License tab is index 1 and
    /// Description is index 2, which differs from the order the properties are declared in.
    /// </summary>
    private const int GeneralTabIndex = 0;
    private const int LicenseTabIndex = 1;
    private const int DescriptionTabIndex = 2;
    private const int ScreenshotsTabIndex = 3;
    private const int DependenciesTabIndex = 4;
    private const int ReleasesTabIndex = 5;
    /// <summary>
    /// A project whose id is greater than 0 and below this value makes IsRestrictedProject true.
    /// For such a project, BuildProjectChanges leaves out name, repo URL, tier, categories,
    /// license, images and dependencies. Only summary, alt name and description stay editable. An
    /// id of 0 never counts as restricted.
    /// </summary>
    private const long RestrictedProjectIdThreshold = 200000000;
    /// <summary>
    /// Each release request asks for this many rows. LoadMoreReleasesAsync derives the next page
    /// number from it: with 20 rows loaded, 20 / 10 + 1 gives page 3.
    /// </summary>
    private const int DefaultReleasePageSize = 10;
    private const string DefaultReleaseOrderByColumn = "dateCreated";
    private const string DefaultReleaseSortDirection = "desc";
    /// <summary>
    /// The _original* fields hold trimmed values as of the last LoadProject or successful Save.
    /// BuildProjectChanges compares against them with ordinal comparisons, so a case-only edit
    /// still counts as a change.
    /// </summary>
    private string _originalProjectName = "";
    private string _originalAltName = "";
    private string _originalSummary = "";
    private string _originalRepoUrl = "";
    private long? _originalRequiredTierId;
    private string _originalDescriptionHtml = "";
    private string? _originalLicenseName;
    private ProjectLicenseContent _originalLicenseContent = new();
    private string _defaultCopyrightHolder = "";
    private readonly LocalizationService _localization = LocalizationService.Instance;
    /// <summary>
    /// Both arrays are kept sorted, so the order in which categories or dependencies were picked
    /// never counts as a change. Dependency ids are also made distinct, but category ids are not.
    /// </summary>
    private int[] _originalCategoryIds = [];
    private int[] _originalDependencyProjectIds = [];
    /// <summary>
    /// PickLogo sets these two fields, and LoadProject and a successful Save clear them. While
    /// _logoChanged is true, BuildImageOps emits a logo delete followed by an upload carrying this
    /// base64 text.
    /// </summary>
    private string _logoWebpBase64 = "";
    private bool _logoChanged;
    /// <summary>
    /// _releasesAutoLoadAttempted limits the first-open release load to once per loaded project.
    /// _isLoadingMoreReleases marks a paged load that should show the overlay, as opposed to a
    /// silent reload.
    /// </summary>
    private bool _releasesAutoLoadAttempted;
    private bool _isLoadingMoreReleases;
    /// <summary>
    /// _releaseLoadVersion is incremented by every release load and by ResetReleasePaging; a
    /// response whose captured version no longer matches is ignored. _releaseEndHintVersion lets
    /// only the most recent end-of-list hint hide the overlay.
    /// </summary>
    private int _releaseLoadVersion;
    private int _releaseEndHintVersion;
    /// <summary>
    /// Holds the release shown in the delete dialog from DeleteRelease until the deletion is
    /// confirmed or cancelled. It is a plain field, so each change to it raises
    /// DeleteReleaseVersionText by hand.
    /// </summary>
    private Release? _releasePendingDelete;
    /// <summary>
    /// These limits feed the "length/max" counter properties below.
    /// </summary>
    public const int ProjectNameMaxLength = 100;
    public const int AltNameMaxLength = 100;
    public const int SummaryMaxLength = 200;
    public const int RepoUrlMaxLength = 255;
    /// <summary>
    /// The overlay text is cached in a field rather than computed. Every place that switches the
    /// overlay between "loading more" and "end of list", and OnCultureChanged, writes it and raises
    /// ReleaseListOverlayText.
    /// </summary>
    private string _releaseListOverlayText = LocalizationService.Instance.GetString("ProjectEdit.Overlay.LoadingMore");
    /// <summary>
    /// Holds the number of screenshots stored remotely as of the last load or save.
    /// CurrentScreenshotCount subtracts the deleted indices from it and adds the pending uploads.
    /// </summary>
    private int _originalImagesCount;
    private bool _screenshotsLoadAttempted;
    /// <summary>
    /// LoadProject, ClearImageCache, PickLogo and a save whose logo upload failed each increment
    /// this counter. LoadLogoAsync drops its bitmap if the counter changed while the download was
    /// running.
    /// </summary>
    private int _imageLoadVersion;
    /// <summary>
    /// _dependenciesLoadAttempted limits the tab-open load to once. _dependencyCardsLoaded means
    /// Dependencies now holds the real list; until it is true, saving falls back to the original
    /// ids and never sends requiredDependencies. _isLoadingDependencies stops overlapping loads.
    /// </summary>
    private bool _dependenciesLoadAttempted;
    private bool _dependencyCardsLoaded;
    private bool _isLoadingDependencies;
    private int _dependencyLoadVersion;
    private int _dependencySearchCooldownVersion;
    /// <summary>
    /// _screenshotsPendingAdd holds local rows that have not been uploaded yet.
    /// _deletedScreenshotIndices holds the 1-based remote positions removed since the last save.
    /// _reviewFailedScreenshotIndices holds remote positions that a save reported as failed while
    /// no image operation was sent; RebuildScreenshots uses it to flag those rows.
    /// </summary>
    private readonly List<ScreenshotRowViewModel> _screenshotsPendingAdd = [];
    private readonly HashSet<int> _deletedScreenshotIndices = [];
    private readonly HashSet<int> _reviewFailedScreenshotIndices = [];

    /// <summary>
    /// Each release row's download action routes through DownloadReleaseAsync, which returns a
    /// completed task when this delegate is null.
    /// </summary>
    public Func<Release, Task>? DownloadReleaseFunc { get; set; }
    public DownloadService? DownloadService { get; set; }

    /// <summary>
    /// Changing the tab runs OnActiveTabChanged, which starts the lazy loader for the screenshots,
    /// dependencies or releases tab.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsGeneralActive))]
    [NotifyPropertyChangedFor(nameof(IsDescriptionActive))]
    [NotifyPropertyChangedFor(nameof(IsLicenseActive))]
    [NotifyPropertyChangedFor(nameof(IsScreenshotsActive))]
    [NotifyPropertyChangedFor(nameof(IsDependenciesActive))]
    [NotifyPropertyChangedFor(nameof(IsReleasesActive))]
    private int _activeTab;

    /// <summary>
    /// Many flags and every editing command depend on the current project. ConfirmDeleteProject
    /// sets it to null after a deletion, which turns those commands off.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ProjectTitle))]
    [NotifyPropertyChangedFor(nameof(IsRestrictedProject))]
    [NotifyPropertyChangedFor(nameof(CanEditFullProject))]
    [NotifyPropertyChangedFor(nameof(CanEditDependencies))]
    [NotifyPropertyChangedFor(nameof(CanCreateRelease))]
    [NotifyPropertyChangedFor(nameof(CanDeleteProject))]
    [NotifyPropertyChangedFor(nameof(CanConfirmDeleteProject))]
    [NotifyPropertyChangedFor(nameof(ScreenshotCountSummary))]
    [NotifyPropertyChangedFor(nameof(ProjectDeleteNameText))]
    [NotifyPropertyChangedFor(nameof(ProjectDeleteDownloadsText))]
    [NotifyPropertyChangedFor(nameof(ProjectDeleteConfirmationPrompt))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    [NotifyCanExecuteChangedFor(nameof(NewReleaseCommand))]
    [NotifyCanExecuteChangedFor(nameof(AddScreenshotCommand))]
    [NotifyCanExecuteChangedFor(nameof(PickLogoCommand))]
    [NotifyCanExecuteChangedFor(nameof(OpenDependencySearchCommand))]
    [NotifyCanExecuteChangedFor(nameof(DeleteProjectCommand))]
    [NotifyCanExecuteChangedFor(nameof(ConfirmDeleteProjectCommand))]
    private Project? _project;

    /// <summary>
    /// Each edit re-runs CanSave through the command notification. CanSave rebuilds the whole
    /// change set on every call.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ProjectNameCharacterCount))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private string _projectName = "";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(AltNameCharacterCount))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private string _altName = "";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SummaryCharacterCount))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private string _summary = "";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(RepoUrlCharacterCount))]
    [NotifyPropertyChangedFor(nameof(IsRepoUrlInvalid))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private string _repoUrl = "";

    /// <summary>
    /// This field holds the editable form of the description.
    /// DescriptionMarkupService.ToStorageHtml converts it back for both comparison and saving, and
    /// the preview is rebuilt on every change.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DescriptionPreviewHtml))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private string _descriptionEditSource = "";

    [ObservableProperty]
    private bool _isDescriptionPreviewActive;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanShowLogoPickerPlaceholder))]
    private Bitmap? _logo;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanShowLogoPickerPlaceholder))]
    private bool _isLogoLoadFailed;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanShowLogoPickerPlaceholder))]
    private bool _isLogoLoading;

    [ObservableProperty]
    private bool _isLoadingCategories;

    [ObservableProperty]
    private bool _isLoadingProjectDetail;

    /// <summary>
    /// An option whose Id is null is the "none" entry that RebuildRequiredTiers puts first.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private SubscriptionTierSelectionOption? _selectedRequiredTier;

    /// <summary>
    /// A value of -1 means no screenshot is selected. OnScreenshotItemsChanged resets it when the
    /// list empties and clamps it to the last row when rows are removed.
    /// </summary>
    [ObservableProperty]
    private int _selectedScreenshotIndex = -1;

    [ObservableProperty]
    private bool _isScreenshotViewerOpen;

    /// <summary>
    /// Holds the total reported by the server, not the number of loaded rows. CanLoadMoreReleases
    /// compares it against Releases.Count.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ReleaseCountSummary))]
    [NotifyPropertyChangedFor(nameof(CanLoadMoreReleases))]
    private int _releaseTotal;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasNoReleases))]
    [NotifyPropertyChangedFor(nameof(CanLoadMoreReleases))]
    [NotifyPropertyChangedFor(nameof(ReleaseListOverlayText))]
    [NotifyPropertyChangedFor(nameof(IsReleaseListOverlayVisible))]
    private bool _isLoadingReleases;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ReleaseListOverlayText))]
    [NotifyPropertyChangedFor(nameof(IsReleaseListOverlayVisible))]
    private bool _isReleaseEndHintVisible;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanDeleteProject))]
    [NotifyPropertyChangedFor(nameof(CanConfirmDeleteProject))]
    [NotifyCanExecuteChangedFor(nameof(DeleteProjectCommand))]
    [NotifyCanExecuteChangedFor(nameof(ConfirmDeleteProjectCommand))]
    private bool _isDeletingProject;

    /// <summary>
    /// The delete dialog has two steps. In the intro step the dialog is visible and the confirm
    /// step is hidden. In the confirmation step both are true, and typing the exact project name
    /// enables ConfirmDeleteProjectCommand.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanDeleteProject))]
    [NotifyPropertyChangedFor(nameof(IsProjectDeleteIntroVisible))]
    [NotifyPropertyChangedFor(nameof(IsProjectDeleteConfirmationVisible))]
    [NotifyPropertyChangedFor(nameof(CanConfirmDeleteProject))]
    [NotifyCanExecuteChangedFor(nameof(DeleteProjectCommand))]
    [NotifyCanExecuteChangedFor(nameof(RequestDeleteProjectConfirmationCommand))]
    [NotifyCanExecuteChangedFor(nameof(ConfirmDeleteProjectCommand))]
    private bool _isProjectDeleteDialogVisible;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsProjectDeleteIntroVisible))]
    [NotifyPropertyChangedFor(nameof(IsProjectDeleteConfirmationVisible))]
    [NotifyPropertyChangedFor(nameof(CanConfirmDeleteProject))]
    [NotifyCanExecuteChangedFor(nameof(RequestDeleteProjectConfirmationCommand))]
    [NotifyCanExecuteChangedFor(nameof(ConfirmDeleteProjectCommand))]
    private bool _isProjectDeleteConfirmStepVisible;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanConfirmDeleteProject))]
    [NotifyCanExecuteChangedFor(nameof(ConfirmDeleteProjectCommand))]
    private string _projectDeleteConfirmationInput = "";

    /// <summary>
    /// While this is true, CanCreateRelease is false and NewReleaseCommand is disabled.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanCreateRelease))]
    [NotifyCanExecuteChangedFor(nameof(NewReleaseCommand))]
    private bool _isCleaningFailedRelease;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DeleteReleaseVersionText))]
    [NotifyCanExecuteChangedFor(nameof(ConfirmDeleteReleaseCommand))]
    private bool _isReleaseDeleteDialogVisible;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ConfirmDeleteReleaseCommand))]
    private bool _isDeletingRelease;

    /// <summary>
    /// The search text, the query-in-progress flag and the cooldown flag together decide
    /// CanQueryDependencies.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanQueryDependencies))]
    [NotifyCanExecuteChangedFor(nameof(QueryDependenciesCommand))]
    private string _dependencySearchText = "";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanQueryDependencies))]
    [NotifyCanExecuteChangedFor(nameof(QueryDependenciesCommand))]
    private bool _isQueryingDependencies;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanQueryDependencies))]
    [NotifyCanExecuteChangedFor(nameof(QueryDependenciesCommand))]
    private bool _isDependencySearchCoolingDown;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasNoDependencies))]
    private bool _isDependencySearchPanelOpen;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasNoDependencies))]
    private bool _isLoadingDependencyCards;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCustomLicenseSelected))]
    [NotifyPropertyChangedFor(nameof(AreCopyrightFieldsVisible))]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseContent))]
    [NotifyPropertyChangedFor(nameof(IsLicenseSummaryVisible))]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseSummary))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private LicenseOption? _selectedLicense;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseContent))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private string _copyrightHolder = "";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseContent))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private string _copyrightYear = "";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DisplayedLicenseContent))]
    [NotifyCanExecuteChangedFor(nameof(SaveCommand))]
    private string _customLicenseContent = "";

    public ObservableCollection<SlideTabStripItem> TabItems { get; } = [];

    public ObservableCollection<CategoryViewModel> AvailableCategories { get; } = [];

    public ObservableCollection<SubscriptionTierSelectionOption> AvailableRequiredTiers { get; } = [];

    /// <summary>
    /// The catalog list is exposed directly, and LoadLicense looks up the selected entry in the
    /// same catalog by id.
    /// </summary>
    public IReadOnlyList<LicenseOption> AvailableLicenses { get; } = LicenseCatalog.Licenses;

    /// <summary>
    /// This list is typed as object so a multi-select control can bind to it. BuildProjectChanges
    /// filters it with OfType&lt;CategoryViewModel&gt;, and OnSelectedCategoriesChanged enforces
    /// the limit of five.
    /// </summary>
    public AvaloniaList<object> SelectedCategories { get; } = [];

    public ObservableCollection<ScreenshotRowViewModel> Screenshots { get; } = [];

    public ObservableCollection<ProjectDependencySearchResultRowViewModel> Dependencies { get; } = [];

    public ObservableCollection<ProjectDependencySearchResultRowViewModel> DependencySearchResults { get; } = [];

    public ObservableCollection<ReleaseRowViewModel> Releases { get; } = [];

    public bool IsGeneralActive => ActiveTab == GeneralTabIndex;
    public bool IsDescriptionActive => ActiveTab == DescriptionTabIndex;
    public bool IsLicenseActive => ActiveTab == LicenseTabIndex;
    public bool IsScreenshotsActive => ActiveTab == ScreenshotsTabIndex;
    public bool IsDependenciesActive => ActiveTab == DependenciesTabIndex;
    public bool IsReleasesActive => ActiveTab == ReleasesTabIndex;
    public bool HasNoScreenshots => Screenshots.Count == 0;
    public bool HasNoDependencies => !IsLoadingDependencyCards && Dependencies.Count == 0;
    public bool HasDependencySearchResults => DependencySearchResults.Count > 0;
    /// <summary>
    /// The trimmed text needs at least two characters. For example, " a " trims to length 1 and is
    /// rejected. Queries are also blocked while one runs and during the two-second cooldown that
    /// follows it.
    /// </summary>
    public bool CanQueryDependencies => DependencySearchText.Trim().Length >= 2 && !IsQueryingDependencies && !IsDependencySearchCoolingDown;
    public bool CanShowLogoPickerPlaceholder => Logo is null && !IsLogoLoadFailed && !IsLogoLoading;
    public bool HasNoReleases => !IsLoadingReleases && Releases.Count == 0;
    /// <summary>
    /// More releases can load while fewer rows are present than ReleaseTotal. The list counts as
    /// complete only once the first automatic load has run and a non-zero total has been fully
    /// loaded.
    /// </summary>
    public bool CanLoadMoreReleases => !IsLoadingReleases && Releases.Count < ReleaseTotal;
    public bool IsReleaseListComplete => _releasesAutoLoadAttempted && ReleaseTotal > 0 && Releases.Count >= ReleaseTotal;
    public bool IsReleaseListOverlayVisible => _isLoadingMoreReleases || IsReleaseEndHintVisible;

    /// <summary>
    /// The property pattern needs a non-null project whose id is above 0 and below the threshold.
    /// For example, 150 is restricted, while 0 and 200000000 are not.
    /// </summary>
    public bool IsRestrictedProject => Project is { ProjectId: > 0 and < RestrictedProjectIdThreshold };
    public bool CanEditFullProject => !IsRestrictedProject;
    public bool CanEditDependencies => !IsRestrictedProject;
    public bool CanCreateRelease => CanEditFullProject && !IsCleaningFailedRelease;
    public bool CanDeleteProject => CanEditFullProject && !IsDeletingProject && !IsProjectDeleteDialogVisible;
    /// <summary>
    /// Every read builds a fresh list from the current rows. OnScreenshotPropertyChanged and
    /// OnScreenshotItemsChanged raise this property whenever a row's image data or the row set
    /// changes.
    /// </summary>
    public IReadOnlyList<ImageViewerItem> ScreenshotViewerItems =>
        Screenshots.Select(screenshot => new ImageViewerItem(screenshot.ImageSource, screenshot.ImageByteSize, screenshot.ImageBytes)).ToList();
    public bool IsProjectDeleteIntroVisible => IsProjectDeleteDialogVisible && !IsProjectDeleteConfirmStepVisible;
    public bool IsProjectDeleteConfirmationVisible => IsProjectDeleteDialogVisible && IsProjectDeleteConfirmStepVisible;
    /// <summary>
    /// Deletion needs an exact, case-sensitive match with the current project name. For example,
    /// "myaddon" typed for a project named "MyAddon" keeps the button disabled.
    /// </summary>
    public bool CanConfirmDeleteProject => IsProjectDeleteConfirmationVisible
        && !IsDeletingProject
        && Project is not null
        && string.Equals(ProjectDeleteConfirmationInput, Project.Name, StringComparison.Ordinal);

    public string ReleaseCountSummary => string.Format(_localization.GetString("ProjectEdit.Count.Releases"), ReleaseTotal);
    public string ScreenshotCountSummary => string.Format(_localization.GetString("ProjectEdit.Count.Images"), Screenshots.Count);
    public string ReleaseListOverlayText => _releaseListOverlayText;
    public string ProjectTitle => Project is null
        ? _localization.GetString("ProjectEdit.Title.Default")
        : string.Format(_localization.GetString("ProjectEdit.Title.Project"), Project.Name);
    public string ProjectNameCharacterCount => $"{ProjectName.Length}/{ProjectNameMaxLength}";
    public string AltNameCharacterCount => $"{AltName.Length}/{AltNameMaxLength}";
    public string SummaryCharacterCount => $"{Summary.Length}/{SummaryMaxLength}";
    public string RepoUrlCharacterCount => $"{RepoUrl.Length}/{RepoUrlMaxLength}";
    /// <summary>
    /// Validation goes through the same static check that ProjectCreatePageViewModel uses, so both
    /// pages accept the same URLs.
    /// </summary>
    public bool IsRepoUrlInvalid => !ProjectCreatePageViewModel.IsValidRepositoryUrl(RepoUrl);
    public string DescriptionPreviewHtml => DescriptionMarkupService.BuildPreviewDocument(DescriptionEditSource);
    public bool IsCustomLicenseSelected => SelectedLicense?.IsCustom == true;
    public bool AreCopyrightFieldsVisible => SelectedLicense is not null && !IsCustomLicenseSelected;
    public bool IsLicenseSummaryVisible => SelectedLicense is not null && !IsCustomLicenseSelected && !string.IsNullOrWhiteSpace(DisplayedLicenseSummary);
    public string DisplayedLicenseSummary => LicenseCatalog.GetSummary(SelectedLicense, _localization.CurrentCulture.Name);
    /// <summary>
    /// For a custom license this returns the raw text unchanged. Otherwise the catalog renders the
    /// selected license with the trimmed holder and year.
    /// </summary>
    public string DisplayedLicenseContent => IsCustomLicenseSelected
        ? CustomLicenseContent
        : LicenseCatalog.RenderLicense(SelectedLicense!, CopyrightHolder.Trim(), CopyrightYear.Trim());
    public string ProjectDeleteNameText => Project?.Name ?? _localization.GetString("ProjectEdit.DeleteProject.FallbackName");
    public string ProjectDeleteReleaseCountText => string.Format(_localization.GetString("ProjectEdit.Count.Releases"), ReleaseTotal);
    /// <summary>
    /// FormatDownloads shortens the number, for example 1500000 becomes "1.5M". A missing project
    /// shows 0.
    /// </summary>
    public string ProjectDeleteDownloadsText => string.Format(_localization.GetString("ProjectEdit.Count.Downloads"), FormatDownloads(Project?.Downloads ?? 0));
    public string ProjectDeleteConfirmationPrompt => string.Format(_localization.GetString("ProjectEdit.DeleteProject.ConfirmPrompt"), ProjectDeleteNameText);
    public string DeleteReleaseVersionText => _releasePendingDelete is null
        ? _localization.GetString("ProjectEdit.DeleteRelease.VersionEmpty")
        : string.Format(_localization.GetString("ProjectEdit.DeleteRelease.Version"), _releasePendingDelete.VersionName);

    public Action? OnCancel { get; set; }
    public Action? OnNewRelease { get; set; }
    public Action<Release>? OnEditRelease { get; set; }
    public Action<Project, bool>? OnProjectSaved { get; set; }
    public Action<Project>? OnProjectDeleted { get; set; }
    public Action<ApiNotification>? ShowApiNotification { get; set; }
    public Func<Task<PickedLogo?>>? PickLogoFunc { get; set; }
    public Func<Task<IReadOnlyList<PickedLogo>>>? PickScreenshotsFunc { get; set; }

    /// <summary>
    /// The constructor creates the tab items and subscribes to the culture, category store and tier
    /// store events. The collection handlers keep the derived flags, the command states and the
    /// per-row subscriptions up to date. Finally it fills the tier options with the "none" entry
    /// selected.
    /// </summary>
    public ProjectEditPageViewModel()
    {
        RebuildTabHeaders();
        _localization.CultureChanged += OnCultureChanged;
        CategoryStore.CategoriesChanged += OnCategoriesChanged;
        Screenshots.CollectionChanged += OnScreenshotsChanged;
        Dependencies.CollectionChanged += OnDependenciesChanged;
        DependencySearchResults.CollectionChanged += OnDependencySearchResultsChanged;
        Releases.CollectionChanged += OnReleasesChanged;
        SelectedCategories.CollectionChanged += OnSelectedCategoriesChanged;
        SubscriptionTierStore.TiersChanged += OnSubscriptionTiersChanged;
        RebuildRequiredTiers();
    }

    /// <summary>
    /// Rebuilds text that depends on the culture. The tier choice survives the rebuild by id,
    /// falling back to the original tier id when nothing is selected. Calculated properties are
    /// raised by hand because no field they depend on has changed.
    /// </summary>
    private void OnCultureChanged(object? sender, EventArgs e)
    {
        RebuildTabHeaders();
        RebuildRequiredTiers(SelectedRequiredTier?.Id ?? _originalRequiredTierId);
        // The overlay text is rewritten only while an overlay is showing; otherwise the next
        // overlay sets its own text when it appears.
        if (_isLoadingMoreReleases)
        {
            _releaseListOverlayText = _localization.GetString("ProjectEdit.Overlay.LoadingMore");
        }
        else if (IsReleaseEndHintVisible)
        {
            _releaseListOverlayText = _localization.GetString("ProjectEdit.Overlay.EndOfList");
        }

        OnPropertyChanged(nameof(ProjectTitle));
        OnPropertyChanged(nameof(ReleaseCountSummary));
        OnPropertyChanged(nameof(ScreenshotCountSummary));
        OnPropertyChanged(nameof(ReleaseListOverlayText));
        OnPropertyChanged(nameof(ProjectDeleteNameText));
        OnPropertyChanged(nameof(ProjectDeleteReleaseCountText));
        OnPropertyChanged(nameof(ProjectDeleteDownloadsText));
        OnPropertyChanged(nameof(ProjectDeleteConfirmationPrompt));
        OnPropertyChanged(nameof(DeleteReleaseVersionText));
        OnPropertyChanged(nameof(DisplayedLicenseSummary));
        OnPropertyChanged(nameof(IsLicenseSummaryVisible));
        foreach (var screenshot in Screenshots)
        {
            screenshot.OnCultureChanged();
        }
    }

    private void OnCategoriesChanged(object? sender, EventArgs e)
    {
        if (Project is not null)
        {
            RebuildCategories(Project);
        }
    }

    /// <summary>
    /// The first call creates the six items, and later calls only change their headers. This keeps
    /// the same instances bound to the tab strip across culture changes.
    /// </summary>
    private void RebuildTabHeaders()
    {
        if (TabItems.Count == 0)
        {
            for (var index = 0; index < 6; index++)
            {
                TabItems.Add(new SlideTabStripItem { IsEnabled = true });
            }
        }

        TabItems[GeneralTabIndex].Header = _localization.GetString("ProjectEdit.Tab.General");
        TabItems[LicenseTabIndex].Header = _localization.GetString("ProjectEdit.Tab.License");
        TabItems[DescriptionTabIndex].Header = _localization.GetString("ProjectEdit.Tab.Description");
        TabItems[ScreenshotsTabIndex].Header = _localization.GetString("ProjectEdit.Tab.Screenshots");
        TabItems[DependenciesTabIndex].Header = _localization.GetString("ProjectEdit.Tab.Dependencies");
        TabItems[ReleasesTabIndex].Header = _localization.GetString("ProjectEdit.Tab.Releases");
    }

    /// <summary>
    /// Resets the whole page for a project. It copies the fields, starts or reuses the logo,
    /// records the originals, and clears screenshot, delete-dialog, release and dependency state.
    /// Incrementing the version first makes any logo download still running from a previous project
    /// stale.
    /// </summary>
    public void LoadProject(Project project, bool skipImageLoading = false)
    {
        var localImageLoadVersion = ++_imageLoadVersion;

        Project = project;
        ProjectName = project.Name;
        AltName = project.AltName ?? "";
        Summary = project.Summary;
        RepoUrl = project.RepoUrl ?? "";
        DescriptionEditSource = DescriptionMarkupService.ToEditSource(project.DescriptionHtml);
        IsDescriptionPreviewActive = false;
        IsLogoLoadFailed = false;
        IsLogoLoading = false;
        // A remote logo is downloaded only when image loading is allowed and a URL exists.
        // Otherwise the existing bitmap or URL source from GetLogoSource is used directly.
        if (!skipImageLoading && !string.IsNullOrWhiteSpace(project.LogoUrl))
        {
            Logo = null;
            _ = LoadLogoAsync(project, localImageLoadVersion);
        }
        else
        {
            Logo = ProjectListPageViewModel.GetLogoSource(project.LogoUrl, project.LogoBitmap);
        }
        // The originals are taken after assignment and trimmed, the same way BuildProjectChanges
        // trims, so a freshly loaded project reports no changes. The description original comes
        // from converting the edit source back to storage HTML, so differences from that round
        // trip do not look like edits.
        _originalProjectName = ProjectName.Trim();
        _originalAltName = AltName.Trim();
        _originalSummary = Summary.Trim();
        _originalRepoUrl = RepoUrl.Trim();
        _originalRequiredTierId = project.RequiredTierId;
        _originalDescriptionHtml = DescriptionMarkupService.ToStorageHtml(DescriptionEditSource);
        LoadLicense(project);
        _originalLicenseName = SelectedLicense?.Id;
        _originalLicenseContent = BuildLicenseContent();
        _originalCategoryIds = NormalizeCategoryIds(project.CategoryIds);
        _originalDependencyProjectIds = NormalizeDependencyProjectIds(ParseRequiredDependencyIds(project.RequiredDependencies));
        _logoWebpBase64 = "";
        _logoChanged = false;
        _originalImagesCount = project.Images;
        // Clearing the pending screenshot state sets _screenshotsLoadAttempted to false, so the
        // remote screenshots reload the next time the screenshots tab opens.
        ResetScreenshots();
        ClearProjectDeleteDialog();
        ResetReleasePaging();
        ResetDependencies();

        // The toolkit setter raises the change callback only when the value differs. If General
        // was already active, no lazy loader runs here, and the loaders wait for the next tab
        // switch.
        ActiveTab = GeneralTabIndex;
        Screenshots.Clear();
        OnScreenshotItemsChanged();
        // Releases are first filled from the ProjectStore cache; the first server load then
        // replaces those rows.
        RebuildReleases();
        RebuildCategories(project);
        RebuildRequiredTiers(project.RequiredTierId);
    }

    /// <summary>
    /// A trimmed default is kept for later license choices. It overwrites the holder right away
    /// only when a license is selected and the holder is blank.
    /// </summary>
    public void SetDefaultCopyrightHolder(string value)
    {
        _defaultCopyrightHolder = value.Trim();
        if (SelectedLicense is not null && string.IsNullOrWhiteSpace(CopyrightHolder))
        {
            CopyrightHolder = _defaultCopyrightHolder;
        }
    }

    /// <summary>
    /// Shows the cached project at once without downloading images, then fetches the full detail
    /// and loads it again with images enabled. Nothing is fetched without a stored token or for
    /// project id 0. Any exception turns into a notification instead of being thrown.
    /// </summary>
    public async Task LoadProjectDetailAsync(Project project)
    {
        LoadProject(project, skipImageLoading: true);

        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token) || project.ProjectId == 0)
        {
            return;
        }

        IsLoadingProjectDetail = true;
        try
        {
            var detail = await ApiService.GetProjectDetailAsync(token, project.ProjectId);
            if (detail is null)
            {
                return;
            }

            ProjectStore.UpdateProject(detail);
            // A null detail or a failure leaves the cached project shown, and a project opened
            // meanwhile stays shown.
            if (Project == project)
                LoadProject(detail);
        }
        catch (Exception e)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(e.Message),
                _localization.GetString("ProjectEdit.Notification.ProjectLoadedTitle"),
                _localization.GetString("ProjectEdit.Notification.ProjectLoadFailedTitle")));
        }
        finally
        {
            IsLoadingProjectDetail = false;
        }
    }

    /// <summary>
    /// Refreshes from the server for the project already open. Only the Project property is
    /// replaced, so the edit fields and the originals keep their current values.
    /// </summary>
    public async Task RefreshCurrentProjectDetailAsync()
    {
        var project = Project;
        if (project is null || project.ProjectId == 0)
        {
            return;
        }

        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token))
        {
            return;
        }

        IsLoadingProjectDetail = true;
        try
        {
            var detail = await ApiService.GetProjectDetailAsync(token, project.ProjectId);
            if (detail is null)
            {
                return;
            }

            ProjectStore.UpdateProject(detail);
            // A project opened meanwhile keeps its own data.
            if (Project == project)
                Project = detail;
        }
        catch (Exception e)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(e.Message),
                _localization.GetString("ProjectEdit.Notification.ProjectLoadedTitle"),
                _localization.GetString("ProjectEdit.Notification.ProjectLoadFailedTitle")));
        }
        finally
        {
            IsLoadingProjectDetail = false;
        }
    }

    /// <summary>
    /// Loads the given project when none is open, or when both ids are non-zero and differ. The
    /// EnsureReleasesLoadedOnceAsync call covers the case where the releases tab was already
    /// active, because then the tab callback does not fire. The attempted flag stops a second load.
    /// </summary>
    public void ShowReleases(Project project)
    {
        if (Project is null || project.ProjectId != 0 && Project.ProjectId != project.ProjectId)
        {
            LoadProject(project);
        }

        ActiveTab = ReleasesTabIndex;
        _ = EnsureReleasesLoadedOnceAsync();
    }

    /// <summary>
    /// Forces a reload of page 1 only while the releases tab is showing. When there is no token,
    /// the forced load shows a sign-in notification.
    /// </summary>
    public void RefreshCurrentReleasePage()
    {
        if (IsReleasesActive)
        {
            _ = ReloadReleasesAsync(true);
        }
    }

    public void CloseDependencySearchPanel()
    {
        IsDependencySearchPanelOpen = false;
    }

    [RelayCommand]
    private void Cancel()
    {
        OnCancel?.Invoke();
    }

    /// <summary>
    /// Incrementing the version abandons any logo download in progress. Screenshot rows, pending
    /// uploads and recorded deletions are all dropped, so the next visit to the screenshots tab
    /// reloads from the server.
    /// </summary>
    public void ClearImageCache()
    {
        _imageLoadVersion++;
        Logo = null;
        IsLogoLoading = false;
        IsLogoLoadFailed = false;
        Screenshots.Clear();
        ResetScreenshots();
        OnScreenshotItemsChanged();
    }

    [RelayCommand(CanExecute = nameof(CanCreateRelease))]
    private void NewRelease()
    {
        OnNewRelease?.Invoke();
    }

    /// <summary>
    /// Clearing the text also clears the results through OnDependencySearchTextChanged. The
    /// explicit Clear makes sure the panel opens empty.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanEditDependencies))]
    private void OpenDependencySearch()
    {
        DependencySearchText = "";
        DependencySearchResults.Clear();
        IsDependencySearchPanelOpen = true;
    }

    [RelayCommand]
    private void CloseDependencySearch()
    {
        CloseDependencySearchPanel();
    }

    /// <summary>
    /// Turns the search text into a wildcard pattern and replaces the result list with the server's
    /// matches. Each result row can add itself through AddDependency and asks IsDependencyAdded for
    /// its state. Both the success and the failure path end in the two-second cooldown.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanQueryDependencies))]
    private async Task QueryDependencies()
    {
        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token))
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(_localization.GetString("ProjectEdit.Notification.SignInSearchDependencies")),
                _localization.GetString("ProjectEdit.Notification.DependenciesLoadedTitle"),
                _localization.GetString("ProjectEdit.Notification.DependencySearchFailedTitle")));
            return;
        }

        // BuildDependencyQueryName returns an empty string for whitespace-only text, and no
        // request is sent in that case.
        var queryName = BuildDependencyQueryName(DependencySearchText);
        if (string.IsNullOrWhiteSpace(queryName))
        {
            return;
        }

        IsQueryingDependencies = true;
        try
        {
            var results = await ApiService.QueryProjectDependenciesAsync(token, queryName);
            DependencySearchResults.Clear();
            foreach (var result in results)
            {
                DependencySearchResults.Add(new ProjectDependencySearchResultRowViewModel(
                    result,
                    AddDependency,
                    isDependencyAdded: IsDependencyAdded));
            }
        }
        catch (Exception e)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(e.Message),
                _localization.GetString("ProjectEdit.Notification.DependenciesLoadedTitle"),
                _localization.GetString("ProjectEdit.Notification.DependencySearchFailedTitle")));
        }
        finally
        {
            IsQueryingDependencies = false;
            // The cooldown is started without being awaited, so the command finishes at once while
            // CanQueryDependencies stays false for two more seconds.
            _ = StartDependencySearchCooldownAsync();
        }
    }

    /// <summary>
    /// Rows whose image has not arrived yet, or that are no longer in the list, are ignored. For
    /// any other row the viewer opens at that row's position.
    /// </summary>
    public void OpenScreenshotViewer(ScreenshotRowViewModel screenshot)
    {
        if (screenshot.ImageSource is null)
        {
            return;
        }

        var index = Screenshots.IndexOf(screenshot);
        if (index < 0)
        {
            return;
        }

        SelectedScreenshotIndex = index;
        IsScreenshotViewerOpen = true;
    }

    /// <summary>
    /// Downloads the logo and discards the result if another project was loaded or the image
    /// version changed during the await, leaving the newer state untouched. A successful bitmap is
    /// also stored on the project, so a later LoadProject with images skipped can reuse it.
    /// </summary>
    private async Task LoadLogoAsync(Project project, int imageLoadVersion)
    {
        IsLogoLoading = true;
        IsLogoLoadFailed = false;
        var bitmap = await ProjectListPageViewModel.LoadRemoteBitmapAsync(project.LogoUrl);
        if (Project != project || imageLoadVersion != _imageLoadVersion)
        {
            return;
        }

        IsLogoLoading = false;
        if (bitmap is null)
        {
            IsLogoLoadFailed = true;
            return;
        }

        project.LogoBitmap = bitmap;
        Logo = bitmap;
        IsLogoLoadFailed = false;
    }

    /// <summary>
    /// Each picked image becomes a local row with index 0 that carries its WebP base64 text. The
    /// row is added both to Screenshots and to the pending upload list. The upload position is
    /// assigned later in BuildImageOps.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanEditFullProject))]
    private async Task AddScreenshot()
    {
        if (PickScreenshotsFunc is null)
        {
            return;
        }

        var pickedScreenshots = await PickScreenshotsFunc.Invoke();
        if (pickedScreenshots.Count == 0)
        {
            return;
        }

        // Once this flag is set, GetImageOperationRows treats Screenshots as the full list of
        // rows, and EnsureScreenshotsLoadedOnce skips the remote rebuild.
        _screenshotsLoadAttempted = true;
        foreach (var picked in pickedScreenshots)
        {
            var screenshot = new ScreenshotRowViewModel(
                0,
                picked.Bitmap,
                picked.WebpBase64,
                picked.ByteSize,
                picked.ImageBytes,
                DeleteScreenshot,
                true);
            _screenshotsPendingAdd.Add(screenshot);
            Screenshots.Add(screenshot);
        }
        // Collection changes do not refresh SaveCommand by themselves, so the new pending uploads
        // are announced here.
        SaveCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// A picked logo replaces the displayed one right away and marks the logo for re-upload.
    /// Incrementing the version stops a remote logo download still running from overwriting the
    /// picked bitmap.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanEditFullProject))]
    private async Task PickLogo()
    {
        if (PickLogoFunc is null)
        {
            return;
        }

        var picked = await PickLogoFunc.Invoke();
        if (picked is not null)
        {
            _imageLoadVersion++;
            Logo = picked.Bitmap;
            IsLogoLoadFailed = false;
            IsLogoLoading = false;
            _logoWebpBase64 = picked.WebpBase64;
            _logoChanged = true;
            SaveCommand.NotifyCanExecuteChanged();
        }
    }

    /// <summary>
    /// Builds the change set, sends it, and on an accepted code updates the Project, the store and
    /// the originals. Image outcomes are then applied and a notification is raised. Nothing is sent
    /// without a project, a token, a non-zero id, a name, or at least one changed field.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanSave))]
    private async Task Save()
    {
        if (Project is null)
        {
            return;
        }

        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token) || Project.ProjectId == 0)
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(ProjectName))
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(_localization.GetString("ProjectEdit.Notification.ProjectNameRequired")),
                _localization.GetString("ProjectEdit.Notification.ProjectSavedTitle"),
                _localization.GetString("ProjectEdit.Notification.ProjectSaveFailedTitle")));
            return;
        }

        // Building the changes also assigns PendingUploadName to each local screenshot row. The
        // failure matching after the response relies on those names.
        var changes = BuildProjectChanges();
        var updates = changes.Updates;
        if (updates.Count == 0)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Success(_localization.GetString("ProjectEdit.Notification.NoChangesToSave")),
                _localization.GetString("ProjectEdit.Notification.ProjectSavedTitle"),
                _localization.GetString("ProjectEdit.Notification.ProjectSaveFailedTitle")));
            return;
        }

        ApiResult result;
        try
        {
            result = await ApiService.UpdateProjectAsync(token, Project.ProjectId, updates);
        }
        catch (Exception e)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(e.Message),
                _localization.GetString("ProjectEdit.Notification.ProjectSavedTitle"),
                _localization.GetString("ProjectEdit.Notification.ProjectSaveFailedTitle")));
            return;
        }

        // Codes 200, 250 and 251 are treated as success, and any other code is reported with the
        // server's result.
        if (!IsAcceptedProjectSaveCode(result.Code))
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                result,
                _localization.GetString("ProjectEdit.Notification.ProjectSavedTitle"),
                _localization.GetString("ProjectEdit.Notification.ProjectSaveFailedTitle")));
            return;
        }

        // Only code 251 triggers parsing of failed image names from the message. For example, a
        // message naming "logo.webp" and "3.webp" sets logoFailed and produces the failed
        // screenshot set {"3.webp"}.
        var hasImageFailures = result.Code == 251;
        var failedImageNames = hasImageFailures
            ? ParseFailedImageNames(result.Message)
            : new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var logoFailed = failedImageNames.Contains("logo.webp");
        var failedScreenshotUploadNames = ParseFailedScreenshotUploadNames(failedImageNames);
        var hasScreenshotImageOperation = _deletedScreenshotIndices.Count > 0 || _screenshotsPendingAdd.Count > 0;
        var hasSavedImageUpdateOperations = _logoChanged || hasScreenshotImageOperation;
        // When the save sent no screenshot operations, failed names refer to existing remote
        // positions and are kept for the next RebuildScreenshots. When operations were sent,
        // ApplySavedScreenshotState handles the names against the new positions instead.
        _reviewFailedScreenshotIndices.Clear();
        if (!hasScreenshotImageOperation)
        {
            foreach (var index in failedScreenshotUploadNames
                .Select(ParseScreenshotIndex)
                .Where(index => index > 0))
            {
                _reviewFailedScreenshotIndices.Add(index);
            }
        }

        // The name is copied only for unrestricted projects, matching its omission from the update
        // for restricted ones.
        if (!IsRestrictedProject)
        {
            Project.Name = changes.Name;
        }
        Project.AltName = string.IsNullOrWhiteSpace(changes.AltName) ? null : changes.AltName;
        Project.Summary = changes.Summary;
        Project.RepoUrl = string.IsNullOrWhiteSpace(changes.RepoUrl) ? null : changes.RepoUrl;
        Project.RequiredTierId = changes.RequiredTierId;
        // Only tier levels 1 to 3 are kept on the project. The "none" option has level 0, so it
        // stores null.
        Project.RequiredTierLevel = SelectedRequiredTier?.TierLevel is >= 1 and <= 3
            ? SelectedRequiredTier.TierLevel
            : null;
        Project.DescriptionHtml = changes.DescriptionHtml;
        Project.LicenseName = changes.LicenseName;
        Project.LicenseContent = changes.LicenseContent;
        Project.RequiredDependencies = changes.RequiredDependencies;
        if (!IsRestrictedProject)
        {
            // When the logo upload failed, the logo is cleared and shown as failed, and the
            // version is incremented so no earlier download can restore it. Otherwise the
            // displayed bitmap, picked or downloaded, becomes the project's cached logo.
            if (logoFailed)
            {
                _imageLoadVersion++;
                Logo = null;
                IsLogoLoading = false;
                IsLogoLoadFailed = true;
                Project.LogoBitmap = null;
            }
            else
            {
                Project.LogoBitmap = Logo;
            }
            Project.CategoryIds = changes.CategoryIds;
        }
        // GetProjectStatusFromSaveCode maps code 250 to status 2 and every other accepted code to
        // 1.
        Project.Status = GetProjectStatusFromSaveCode(result.Code);
        Project.LastUpdated = DateTime.Now;
        OnPropertyChanged(nameof(ProjectTitle));
        ProjectStore.UpdateProject(Project);
        // The saved values become the new originals, so CanSave reports no changes until the next
        // edit. Name and categories stay untouched for restricted projects, because they were not
        // sent.
        if (!IsRestrictedProject)
        {
            _originalProjectName = changes.Name;
            _originalCategoryIds = changes.NormalizedCategoryIds;
        }
        _originalAltName = changes.AltName;
        _originalSummary = changes.Summary;
        _originalRepoUrl = changes.RepoUrl;
        _originalRequiredTierId = changes.RequiredTierId;
        _originalDescriptionHtml = changes.DescriptionHtml;
        _originalLicenseName = changes.LicenseName;
        _originalLicenseContent = changes.LicenseContent;
        _originalDependencyProjectIds = changes.NormalizedDependencyProjectIds;
        _logoWebpBase64 = "";
        _logoChanged = false;
        // After image operations were sent, the rows are renumbered to match the server. Without
        // such operations, rows are only flagged when the server reported failed screenshot names.
        if (!IsRestrictedProject && hasScreenshotImageOperation)
        {
            ApplySavedScreenshotState(failedScreenshotUploadNames);
        }
        else if (!IsRestrictedProject && failedScreenshotUploadNames.Count > 0)
        {
            MarkFailedScreenshots(failedScreenshotUploadNames);
        }
        SaveCommand.NotifyCanExecuteChanged();
        OnProjectSaved?.Invoke(Project, IsLogoLoadFailed);
        // A plain 200 gets a localized message that includes the name; other codes keep the server
        // message. When any image operation was sent, a notice about the image cache delay is
        // appended. For non-200 codes, the with-expression keeps the original code.
        var savedMessage = result.Code == 200
            ? string.Format(_localization.GetString("ProjectEdit.Notification.ProjectSavedMessage"), Project.Name)
            : result.Message;

        if (hasSavedImageUpdateOperations)
        {
            savedMessage = $"{savedMessage} {_localization.GetString("ProjectEdit.Notification.ImageCacheRefreshDelay")}";
        }

        var savedResult = result.Code != 200
            ? result with { Message = savedMessage }
            : ApiResult.Success(savedMessage);

        ShowApiNotification?.Invoke(ApiNotification.FromResult(
            savedResult,
            _localization.GetString("ProjectEdit.Notification.ProjectSavedTitle"),
            _localization.GetString("ProjectEdit.Notification.ProjectSaveFailedTitle")));
    }

    private static bool IsAcceptedProjectSaveCode(int code)
    {
        // Accepted codes: 200, 250 and 251.
        return code is 200 or 250 or 251;
    }

    private static int GetProjectStatusFromSaveCode(int code)
    {
        // Code 250 gives status 2; every other code gives status 1.
        return code == 250 ? 2 : 1;
    }

    /// <summary>
    /// Opens the dialog at the intro step with an empty confirmation box; no request is sent yet.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanDeleteProject))]
    private void DeleteProject()
    {
        if (Project is null || IsDeletingProject)
        {
            return;
        }

        ProjectDeleteConfirmationInput = "";
        IsProjectDeleteConfirmStepVisible = false;
        IsProjectDeleteDialogVisible = true;
    }

    /// <summary>
    /// Cancelling is ignored while a delete request is in flight, so the dialog stays open until
    /// the request returns.
    /// </summary>
    [RelayCommand]
    private void CancelDeleteProject()
    {
        if (IsDeletingProject)
        {
            return;
        }

        ClearProjectDeleteDialog();
    }

    [RelayCommand(CanExecute = nameof(CanRequestDeleteProjectConfirmation))]
    private void RequestDeleteProjectConfirmation()
    {
        if (Project is null || IsDeletingProject)
        {
            return;
        }

        ProjectDeleteConfirmationInput = "";
        IsProjectDeleteConfirmStepVisible = true;
    }

    /// <summary>
    /// Conditions are checked again inside the method because it can be reached after the
    /// can-execute state has changed. The method needs a token and a non-zero id. IsDeletingProject
    /// is cleared in finally before the result notification, so the dialog becomes usable again
    /// even when the request throws.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanConfirmDeleteProject))]
    private async Task ConfirmDeleteProject()
    {
        if (Project is null || IsDeletingProject || !CanConfirmDeleteProject)
        {
            return;
        }

        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token))
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(_localization.GetString("ProjectEdit.Notification.SignInDeleteProject")),
                _localization.GetString("ProjectEdit.Notification.ProjectDeletedTitle"),
                _localization.GetString("ProjectEdit.Notification.ProjectDeleteFailedTitle")));
            return;
        }

        if (Project.ProjectId == 0)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(_localization.GetString("ProjectEdit.Notification.MissingProjectId")),
                _localization.GetString("ProjectEdit.Notification.ProjectDeletedTitle"),
                _localization.GetString("ProjectEdit.Notification.ProjectDeleteFailedTitle")));
            return;
        }

        IsDeletingProject = true;
        ApiResult result;
        try
        {
            result = await ApiService.DeleteProjectAsync(token, Project.ProjectId);
        }
        catch (Exception e)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(e.Message),
                _localization.GetString("ProjectEdit.Notification.ProjectDeletedTitle"),
                _localization.GetString("ProjectEdit.Notification.ProjectDeleteFailedTitle")));
            return;
        }
        finally
        {
            IsDeletingProject = false;
        }

        ShowApiNotification?.Invoke(ApiNotification.FromResult(
            result,
            _localization.GetString("ProjectEdit.Notification.ProjectDeletedTitle"),
            _localization.GetString("ProjectEdit.Notification.ProjectDeleteFailedTitle")));

        if (!result.IsSuccess)
        {
            return;
        }

        // The project is captured before Project is set to null, so the folder removal, the store
        // deletion and the OnProjectDeleted callback all receive the deleted instance.
        var project = Project;
        ReleaseRepositoryStore.RemoveRepositoryFolder(project);
        ProjectStore.DeleteProject(project);
        Project = null;
        ClearProjectDeleteDialog();
        OnProjectDeleted?.Invoke(project);
    }

    private bool CanRequestDeleteProjectConfirmation()
    {
        return IsProjectDeleteIntroVisible && !IsDeletingProject;
    }

    /// <summary>
    /// The edit and delete callbacks are handed to every release row. Both ignore calls for a
    /// missing or restricted project.
    /// </summary>
    private void EditRelease(Release release)
    {
        if (Project is null || IsRestrictedProject)
        {
            return;
        }

        OnEditRelease?.Invoke(release);
    }

    /// <summary>
    /// DeleteReleaseVersionText is raised by hand here. When the dialog is already visible, setting
    /// IsReleaseDeleteDialogVisible to true again raises nothing, and the version text would
    /// otherwise stay stale.
    /// </summary>
    private void DeleteRelease(Release release)
    {
        if (Project is null || IsRestrictedProject)
        {
            return;
        }

        _releasePendingDelete = release;
        IsReleaseDeleteDialogVisible = true;
        OnPropertyChanged(nameof(DeleteReleaseVersionText));
    }

    [RelayCommand]
    private void CancelDeleteRelease()
    {
        if (IsDeletingRelease)
        {
            return;
        }

        IsReleaseDeleteDialogVisible = false;
        _releasePendingDelete = null;
        OnPropertyChanged(nameof(DeleteReleaseVersionText));
    }

    /// <summary>
    /// The request needs a token, a non-zero project id and a non-zero file id. The pending release
    /// is read into a local before the first await, so the same release is used throughout.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanConfirmDeleteRelease))]
    private async Task ConfirmDeleteRelease()
    {
        if (Project is null || _releasePendingDelete is null || IsDeletingRelease)
        {
            return;
        }

        var release = _releasePendingDelete;
        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token))
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(_localization.GetString("ProjectEdit.Notification.SignInDeleteRelease")),
                _localization.GetString("ProjectEdit.Notification.ReleaseDeletedTitle"),
                _localization.GetString("ProjectEdit.Notification.ReleaseDeleteFailedTitle")));
            return;
        }

        if (Project.ProjectId == 0 || release.FileId == 0)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(_localization.GetString("ProjectEdit.Notification.MissingReleaseId")),
                _localization.GetString("ProjectEdit.Notification.ReleaseDeletedTitle"),
                _localization.GetString("ProjectEdit.Notification.ReleaseDeleteFailedTitle")));
            return;
        }

        IsDeletingRelease = true;
        ApiResult result;
        try
        {
            result = await ApiService.DeleteReleaseFileAsync(token, Project.ProjectId, release.FileId);
        }
        catch (Exception e)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(e.Message),
                _localization.GetString("ProjectEdit.Notification.ReleaseDeletedTitle"),
                _localization.GetString("ProjectEdit.Notification.ReleaseDeleteFailedTitle")));
            return;
        }
        finally
        {
            IsDeletingRelease = false;
        }

        ShowApiNotification?.Invoke(ApiNotification.FromResult(
            result,
            _localization.GetString("ProjectEdit.Notification.ReleaseDeletedTitle"),
            _localization.GetString("ProjectEdit.Notification.ReleaseDeleteFailedTitle")));

        if (!result.IsSuccess)
        {
            return;
        }

        // On success the release is removed from the store and from the loaded rows. The total
        // drops by one but never below 0, and the dialog closes.
        ProjectStore.DeleteRelease(Project, release);
        var deletedRow = Releases.FirstOrDefault(item => item.Release == release);
        if (deletedRow is not null)
        {
            Releases.Remove(deletedRow);
        }

        ReleaseTotal = Math.Max(0, ReleaseTotal - 1);
        IsReleaseDeleteDialogVisible = false;
        _releasePendingDelete = null;
        OnPropertyChanged(nameof(DeleteReleaseVersionText));
    }

    private bool CanConfirmDeleteRelease()
    {
        return IsReleaseDeleteDialogVisible && !IsDeletingRelease;
    }

    /// <summary>
    /// A restricted project skips the URL check because its repo URL is never sent. Saving also
    /// needs a non-blank name, at least one selected category, and at least one changed field. The
    /// change set is rebuilt on every call.
    /// </summary>
    private bool CanSave()
    {
        return !string.IsNullOrWhiteSpace(ProjectName)
            && (IsRestrictedProject || ProjectCreatePageViewModel.IsValidRepositoryUrl(RepoUrl))
            && SelectedCategories.Count > 0
            && BuildProjectChanges().Updates.Count > 0;
    }

    /// <summary>
    /// The next page number comes from the number of loaded rows. For example, 10 loaded rows lead
    /// to page 2, which is appended. The load is forced, so a missing token shows a sign-in
    /// notification.
    /// </summary>
    public async Task LoadMoreReleasesAsync()
    {
        if (!CanLoadMoreReleases)
        {
            return;
        }

        var nextPage = Releases.Count / DefaultReleasePageSize + 1;
        await LoadReleasesPageAsync(nextPage, replaceItems: false, force: true, showLoadingOverlay: true);
    }

    /// <summary>
    /// Shows the end-of-list overlay for 1.2 seconds. A newer hint or a paging reset increments the
    /// version, so only the latest call hides the overlay.
    /// </summary>
    public async Task ShowReleaseEndHintAsync()
    {
        if (!IsReleaseListComplete || IsLoadingReleases)
        {
            return;
        }

        var hintVersion = ++_releaseEndHintVersion;
        _releaseListOverlayText = _localization.GetString("ProjectEdit.Overlay.EndOfList");
        OnPropertyChanged(nameof(ReleaseListOverlayText));
        IsReleaseEndHintVisible = true;
        await Task.Delay(TimeSpan.FromMilliseconds(1200));
        if (hintVersion == _releaseEndHintVersion)
        {
            IsReleaseEndHintVisible = false;
        }
    }

    /// <summary>
    /// Runs only when the releases tab is active and no load was attempted yet. The flag is set
    /// before awaiting, so a second caller during the load returns at once.
    /// </summary>
    private async Task EnsureReleasesLoadedOnceAsync()
    {
        if (!IsReleasesActive || _releasesAutoLoadAttempted)
        {
            return;
        }

        _releasesAutoLoadAttempted = true;
        await ReloadReleasesAsync();
    }

    private async Task ReloadReleasesAsync(bool force = false)
    {
        await LoadReleasesPageAsync(1, replaceItems: true, force, showLoadingOverlay: false);
    }

    /// <summary>
    /// Loads one page and either replaces or extends the list. The method returns early without a
    /// project, for project id 0, or while another load runs. A missing token is reported only for
    /// forced loads; the first automatic load stays silent.
    /// </summary>
    private async Task LoadReleasesPageAsync(int pageNum, bool replaceItems, bool force, bool showLoadingOverlay)
    {
        var project = Project;
        if (project is null || project.ProjectId == 0 || IsLoadingReleases)
        {
            return;
        }

        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token))
        {
            if (force)
            {
                ShowApiNotification?.Invoke(ApiNotification.FromResult(
                    ApiResult.Error(_localization.GetString("ProjectEdit.Notification.SignInLoadReleases")),
                    _localization.GetString("ProjectEdit.Notification.ReleasesLoadedTitle"),
                    _localization.GetString("ProjectEdit.Notification.ReleaseLoadFailedTitle")));
            }

            return;
        }

        // The version is captured before the request. The overlay is shown only for load-more
        // requests; page-1 reloads use the plain loading flag.
        var loadVersion = ++_releaseLoadVersion;
        _isLoadingMoreReleases = showLoadingOverlay;
        if (showLoadingOverlay)
        {
            _releaseListOverlayText = _localization.GetString("ProjectEdit.Overlay.LoadingMore");
            OnPropertyChanged(nameof(ReleaseListOverlayText));
        }
        IsLoadingReleases = true;
        OnReleasePagingChanged();
        try
        {
            var releases = await ApiService.GetAuthorProjectFilesAsync(
                token,
                project.ProjectId,
                pageNum,
                DefaultReleasePageSize,
                DefaultReleaseOrderByColumn,
                DefaultReleaseSortDirection);
            // A stale response is ignored. The finally block then also leaves the busy flags
            // alone, because the newer load or the reset owns them.
            if (loadVersion != _releaseLoadVersion)
            {
                return;
            }

            // A page-1 reload replaces the rows and a load-more appends them. The server total
            // replaces ReleaseTotal either way.
            if (replaceItems)
            {
                Releases.Clear();
            }
            foreach (var release in releases.Items)
            {
                Releases.Add(new ReleaseRowViewModel(
                    release,
                    EditRelease,
                    DeleteRelease,
                    DownloadReleaseAsync,
                    () => CanEditFullProject));
            }
            ReleaseTotal = releases.Total;
            OnReleasePagingChanged();
        }
        catch (Exception e)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(e.Message),
                _localization.GetString("ProjectEdit.Notification.ReleasesLoadedTitle"),
                _localization.GetString("ProjectEdit.Notification.ReleaseLoadFailedTitle")));
        }
        finally
        {
            if (loadVersion == _releaseLoadVersion)
            {
                _isLoadingMoreReleases = false;
                IsLoadingReleases = false;
                OnReleasePagingChanged();
            }
        }
    }

    private void ResetReleasePaging()
    {
        _releaseLoadVersion++;
        _releaseEndHintVersion++;
        _isLoadingMoreReleases = false;
        // A load still running is dropped and leaves its busy flag set, so it is cleared here.
        IsLoadingReleases = false;
        _releasesAutoLoadAttempted = false;
        IsReleaseEndHintVisible = false;
        ReleaseTotal = 0;
    }

    /// <summary>
    /// Clears all dependency state for a new project. Incrementing the version makes a card load
    /// still running discard its results.
    /// </summary>
    private void ResetDependencies()
    {
        _dependenciesLoadAttempted = false;
        _dependencyCardsLoaded = false;
        _dependencyLoadVersion++;
        _isLoadingDependencies = false;
        IsLoadingDependencyCards = false;
        DependencySearchText = "";
        DependencySearchResults.Clear();
        Dependencies.Clear();
        IsDependencySearchPanelOpen = false;
    }

    /// <summary>
    /// Runs once per loaded project, and only when the dependencies tab is active.
    /// </summary>
    private async Task EnsureDependenciesLoadedOnceAsync()
    {
        if (!IsDependenciesActive || _dependenciesLoadAttempted)
        {
            return;
        }

        _dependenciesLoadAttempted = true;
        await LoadDependencyCardsAsync();
    }

    /// <summary>
    /// Parses the project's dependency ids and asks the server for their cards. An empty id list
    /// marks the cards as loaded right away, so saving can compare against an empty list. When
    /// there is no token, the cards stay not loaded and saving keeps sending nothing for
    /// dependencies.
    /// </summary>
    private async Task LoadDependencyCardsAsync()
    {
        if (_isLoadingDependencies)
        {
            return;
        }

        var dependencyIds = ParseRequiredDependencyIds(Project?.RequiredDependencies);
        Dependencies.Clear();
        if (dependencyIds.Count == 0)
        {
            _dependencyCardsLoaded = true;
            return;
        }

        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token))
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(_localization.GetString("ProjectEdit.Notification.SignInLoadDependencies")),
                _localization.GetString("ProjectEdit.Notification.DependenciesLoadedTitle"),
                _localization.GetString("ProjectEdit.Notification.DependencyLoadFailedTitle")));
            return;
        }

        // As with releases, a response that returns after ResetDependencies is dropped.
        var loadVersion = _dependencyLoadVersion;
        _isLoadingDependencies = true;
        IsLoadingDependencyCards = true;
        try
        {
            var results = await ApiService.QueryProjectDependenciesAsync(token, dependencyIds);
            if (loadVersion != _dependencyLoadVersion)
            {
                return;
            }

            foreach (var result in results)
            {
                Dependencies.Add(new ProjectDependencySearchResultRowViewModel(
                    result,
                    delete: RemoveDependency,
                    canDelete: () => CanEditDependencies));
            }
            _dependencyCardsLoaded = true;
        }
        catch (Exception e)
        {
            ShowApiNotification?.Invoke(ApiNotification.FromResult(
                ApiResult.Error(e.Message),
                _localization.GetString("ProjectEdit.Notification.DependenciesLoadedTitle"),
                _localization.GetString("ProjectEdit.Notification.DependencyLoadFailedTitle")));
        }
        finally
        {
            if (loadVersion == _dependencyLoadVersion)
            {
                _isLoadingDependencies = false;
                IsLoadingDependencyCards = false;
            }
        }
    }

    /// <summary>
    /// Raises every property that depends on the paging flags or on ReleaseTotal; these are
    /// calculated and have no backing field to notify them.
    /// </summary>
    private void OnReleasePagingChanged()
    {
        OnPropertyChanged(nameof(ReleaseCountSummary));
        OnPropertyChanged(nameof(CanLoadMoreReleases));
        OnPropertyChanged(nameof(IsReleaseListComplete));
        OnPropertyChanged(nameof(IsReleaseListOverlayVisible));
        OnPropertyChanged(nameof(ReleaseListOverlayText));
        OnPropertyChanged(nameof(ProjectDeleteReleaseCountText));
    }

    /// <summary>
    /// Hides both dialog steps and empties the typed name.
    /// </summary>
    private void ClearProjectDeleteDialog()
    {
        IsProjectDeleteDialogVisible = false;
        IsProjectDeleteConfirmStepVisible = false;
        ProjectDeleteConfirmationInput = "";
    }

    /// <summary>
    /// Fills the release rows from the locally cached releases, without any request. Each row gets
    /// the edit, delete and download callbacks and a check that reads CanEditFullProject each time.
    /// </summary>
    private void RebuildReleases()
    {
        Releases.Clear();
        if (Project is null)
        {
            return;
        }

        foreach (var release in ProjectStore.GetReleases(Project))
        {
            Releases.Add(new ReleaseRowViewModel(
                release,
                EditRelease,
                DeleteRelease,
                DownloadReleaseAsync,
                () => CanEditFullProject));
        }
        OnPropertyChanged(nameof(HasNoReleases));
    }

    /// <summary>
    /// Resets only the bookkeeping; the rows in Screenshots are cleared separately by the callers.
    /// </summary>
    private void ResetScreenshots()
    {
        _screenshotsLoadAttempted = false;
        _screenshotsPendingAdd.Clear();
        _deletedScreenshotIndices.Clear();
        _reviewFailedScreenshotIndices.Clear();
    }

    /// <summary>
    /// Sets every row's review flag, clearing it on rows whose upload name is not in the failed
    /// set.
    /// </summary>
    private void MarkFailedScreenshots(HashSet<string> failedScreenshotUploadNames)
    {
        foreach (var screenshot in Screenshots)
        {
            screenshot.IsReviewFailed = failedScreenshotUploadNames.Contains(GetScreenshotUploadName(screenshot));
        }
    }

    /// <summary>
    /// After a save with image operations, the rows are renumbered to match the new remote
    /// positions. For example, with 3 remote images where the second was deleted and one local
    /// image was added, the rows become remote positions 1, 2 and 3, and the count becomes 3. A row
    /// whose upload name failed goes back to the pending list with its base64 text, so the next
    /// save retries the upload.
    /// </summary>
    private void ApplySavedScreenshotState(HashSet<string> failedScreenshotUploadNames)
    {
        if (Project is null)
        {
            return;
        }

        var currentRows = Screenshots.ToList();
        var savedRows = new List<ScreenshotRowViewModel>();
        var pendingAdd = new List<ScreenshotRowViewModel>();
        var nextImageIndex = 1;
        foreach (var row in currentRows)
        {
            if (failedScreenshotUploadNames.Contains(GetScreenshotUploadName(row)))
            {
                var failedRow = new ScreenshotRowViewModel(
                    0,
                    row.ImageSource,
                    row.WebpBase64,
                    row.ImageByteSize,
                    row.ImageBytes,
                    DeleteScreenshot,
                    canDelete: CanEditFullProject,
                    isReviewFailed: true)
                {
                    PendingUploadName = row.PendingUploadName
                };
                pendingAdd.Add(failedRow);
                savedRows.Add(failedRow);
                continue;
            }

            // Saved rows drop their base64 text and point at the remote path for their new
            // position, so later saves treat them as remote.
            var savedRow = new ScreenshotRowViewModel(
                nextImageIndex,
                row.ImageSource,
                null,
                row.ImageByteSize,
                row.ImageBytes,
                DeleteScreenshot,
                canDelete: CanEditFullProject,
                remotePath: BuildScreenshotPath(Project.ProjectId, nextImageIndex));
            savedRows.Add(savedRow);
            nextImageIndex++;
        }

        _screenshotsPendingAdd.Clear();
        _screenshotsPendingAdd.AddRange(pendingAdd);
        _deletedScreenshotIndices.Clear();
        // nextImageIndex ends one past the last saved position, so the count excludes failed
        // uploads.
        _originalImagesCount = nextImageIndex - 1;
        Project.Images = _originalImagesCount;

        Screenshots.Clear();
        foreach (var screenshot in savedRows)
        {
            Screenshots.Add(screenshot);
            // Rows that have no bitmap and are not local start a remote download.
            if (screenshot.ImageSource is null && !screenshot.IsLocal)
            {
                _ = screenshot.LoadRemoteImageAsync();
            }
        }
        _screenshotsLoadAttempted = true;
        OnScreenshotItemsChanged();
    }

    /// <summary>
    /// Rows are built only on the first visit to the tab after a reset, so moving between tabs does
    /// not download screenshots again.
    /// </summary>
    private void EnsureScreenshotsLoadedOnce()
    {
        if (_screenshotsLoadAttempted)
        {
            return;
        }

        _screenshotsLoadAttempted = true;
        RebuildScreenshots();
    }

    /// <summary>
    /// Builds remote rows for positions 1 to Project.Images, skipping deleted positions and
    /// flagging review failures, and starts each download. Pending local rows are appended after
    /// them, so local uploads follow the remote images.
    /// </summary>
    private void RebuildScreenshots()
    {
        Screenshots.Clear();
        if (Project is null)
        {
            return;
        }

        for (var index = 1; index <= Project.Images; index++)
        {
            if (_deletedScreenshotIndices.Contains(index))
            {
                continue;
            }

            var screenshot = new ScreenshotRowViewModel(
                index,
                null,
                null,
                null,
                null,
                DeleteScreenshot,
                canDelete: CanEditFullProject,
                remotePath: BuildScreenshotPath(Project.ProjectId, index),
                isReviewFailed: _reviewFailedScreenshotIndices.Contains(index));
            Screenshots.Add(screenshot);
            _ = screenshot.LoadRemoteImageAsync();
        }

        foreach (var screenshot in _screenshotsPendingAdd)
        {
            Screenshots.Add(screenshot);
        }
        OnScreenshotItemsChanged();
    }

    /// <summary>
    /// A local row is dropped from the pending uploads. A remote row records its position for a
    /// delete operation. A row with index 0 that is not local is only removed from the list.
    /// </summary>
    private void DeleteScreenshot(ScreenshotRowViewModel screenshot)
    {
        if (!CanEditFullProject)
        {
            return;
        }

        if (screenshot.IsLocal)
        {
            _screenshotsPendingAdd.Remove(screenshot);
        }
        else if (screenshot.Index > 0)
        {
            _deletedScreenshotIndices.Add(screenshot.Index);
        }

        Screenshots.Remove(screenshot);
        SaveCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Index is the 1-based position that also names the file in the image operations.
    /// </summary>
    private static string BuildScreenshotPath(long projectId, int index)
    {
        return $"calvetro/wow/addons/{projectId}/images/{index}.webp";
    }

    private Task DownloadReleaseAsync(Release release)
    {
        return DownloadReleaseFunc?.Invoke(release) ?? Task.CompletedTask;
    }

    /// <summary>
    /// Ignores adding when editing is not allowed, when the id is already listed, or when it is the
    /// project's own id. A new row is created so the card gets the remove callback, and the cards
    /// are marked as loaded so the list is included when saving.
    /// </summary>
    private void AddDependency(ProjectDependencySearchResultRowViewModel dependency)
    {
        if (!CanEditDependencies || Project is null || Dependencies.Any(item => item.ProjectId == dependency.ProjectId) || dependency.ProjectId == Project.ProjectId)
        {
            return;
        }

        _dependencyCardsLoaded = true;
        Dependencies.Add(new ProjectDependencySearchResultRowViewModel(
            dependency.Result,
            delete: RemoveDependency,
            canDelete: () => CanEditDependencies));
        CloseDependencySearchPanel();
    }

    /// <summary>
    /// Each search result row calls this check to show whether the project is already a dependency.
    /// </summary>
    private bool IsDependencyAdded(ProjectDependencySearchResultRowViewModel dependency)
    {
        return Dependencies.Any(item => item.ProjectId == dependency.ProjectId);
    }

    /// <summary>
    /// Marks the cards as loaded so the removal is included in the next save.
    /// </summary>
    private void RemoveDependency(ProjectDependencySearchResultRowViewModel dependency)
    {
        if (!CanEditDependencies)
        {
            return;
        }

        _dependencyCardsLoaded = true;
        Dependencies.Remove(dependency);
    }

    /// <summary>
    /// Blocks queries for two seconds. Only the most recent cooldown clears the flag, so
    /// overlapping calls cannot end a newer cooldown early.
    /// </summary>
    private async Task StartDependencySearchCooldownAsync()
    {
        var cooldownVersion = ++_dependencySearchCooldownVersion;
        IsDependencySearchCoolingDown = true;
        await Task.Delay(TimeSpan.FromSeconds(2));
        if (cooldownVersion == _dependencySearchCooldownVersion)
        {
            IsDependencySearchCoolingDown = false;
        }
    }

    /// <summary>
    /// A null separator array splits on whitespace. The terms are joined with % and the result is
    /// wrapped in %, for example "foo  bar" becomes "%foo%bar%". Blank text returns an empty
    /// string.
    /// </summary>
    private static string BuildDependencyQueryName(string text)
    {
        var terms = text.Trim()
            .Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        return terms.Length == 0 ? "" : $"%{string.Join("%", terms)}%";
    }

    /// <summary>
    /// Parses a comma-separated id list, dropping entries that are not numbers or are not positive,
    /// along with duplicates. Order of first occurrence is kept. For example, "5, 3,abc,5,-1" gives
    /// [5, 3]. Null gives an empty list.
    /// </summary>
    private static IReadOnlyList<int> ParseRequiredDependencyIds(string? value)
    {
        return (value ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(item => int.TryParse(item, out var projectId) ? projectId : 0)
            .Where(projectId => projectId > 0)
            .Distinct()
            .ToList();
    }

    /// <summary>
    /// Produces a sorted, distinct array for order-independent comparison.
    /// </summary>
    private static int[] NormalizeDependencyProjectIds(IEnumerable<int> projectIds)
    {
        return projectIds
            .Distinct()
            .OrderBy(projectId => projectId)
            .ToArray();
    }

    /// <summary>
    /// Recreates every category view model and selects those in project.CategoryIds. The selection
    /// is rebuilt from the project, not from the current edits. Each add to SelectedCategories
    /// re-runs the selectable-limit handler.
    /// </summary>
    private void RebuildCategories(Project project)
    {
        var selectedCategoryIds = project.CategoryIds.ToHashSet();
        AvailableCategories.Clear();
        SelectedCategories.Clear();

        foreach (var category in CategoryStore.GetCategories())
        {
            var categoryViewModel = new CategoryViewModel(category, LoadCategoryIcon(category.Id));
            AvailableCategories.Add(categoryViewModel);
            if (selectedCategoryIds.Contains(category.Id))
            {
                SelectedCategories.Add(categoryViewModel);
            }
        }

    }

    private void OnSubscriptionTiersChanged(object? sender, EventArgs e)
    {
        RebuildRequiredTiers(SelectedRequiredTier?.Id ?? _originalRequiredTierId);
    }

    /// <summary>
    /// Puts the "none" option first and then the stored tiers. An id that matches no stored tier
    /// gets a placeholder entry, so the selection survives; for example, id 7 becomes "Tier #7".
    /// Without an id, "none" is selected.
    /// </summary>
    private void RebuildRequiredTiers(long? selectedTierId = null)
    {
        AvailableRequiredTiers.Clear();
        AvailableRequiredTiers.Add(new SubscriptionTierSelectionOption(
            null,
            _localization.GetString("ProjectCreate.SubscriptionTier.None"),
            0,
            true));
        foreach (var tier in SubscriptionTierStore.GetTiers())
        {
            AvailableRequiredTiers.Add(new SubscriptionTierSelectionOption(tier.Id, tier.Title, tier.TierLevel, tier.IsEnabled));
        }

        var selectedTier = AvailableRequiredTiers.FirstOrDefault(tier => tier.Id == selectedTierId);
        if (selectedTier is null && selectedTierId.HasValue)
        {
            selectedTier = new SubscriptionTierSelectionOption(selectedTierId, $"Tier #{selectedTierId}", 0, true);
            AvailableRequiredTiers.Add(selectedTier);
        }

        SelectedRequiredTier = selectedTier ?? AvailableRequiredTiers[0];
    }

    /// <summary>
    /// Any failure while loading an icon gives a null icon instead of an exception.
    /// </summary>
    private static Bitmap? LoadCategoryIcon(int categoryId)
    {
        try
        {
            return ProjectListPageViewModel.LoadBitmap($"avares://CalveTro.Creator/Assets/WowAddonCategories/{categoryId}.png");
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Sorts but does not remove duplicates, unlike NormalizeDependencyProjectIds.
    /// </summary>
    private static int[] NormalizeCategoryIds(IEnumerable<int> categoryIds)
    {
        return categoryIds
            .OrderBy(id => id)
            .ToArray();
    }

    /// <summary>
    /// Formats counts with at most one decimal, using the current culture's separator. For example,
    /// 1500000 gives "1.5M", 12340 gives "12.3K", and 999 gives "999".
    /// </summary>
    private static string FormatDownloads(long downloads)
    {
        if (downloads >= 1_000_000)
        {
            return $"{downloads / 1_000_000d:0.#}M";
        }

        if (downloads >= 1_000)
        {
            return $"{downloads / 1_000d:0.#}K";
        }

        return downloads.ToString();
    }

    /// <summary>
    /// Trims the current values and puts each one that differs from its original into the update
    /// object. Restricted projects send only summary, alt name and description. Dependency ids come
    /// from the cards once they are loaded, and from the originals otherwise. An empty dependency
    /// list is sent as "&lt;null&gt;".
    /// </summary>
    private ProjectChanges BuildProjectChanges()
    {
        var name = ProjectName.Trim();
        var altName = AltName.Trim();
        var summary = Summary.Trim();
        var repoUrl = RepoUrl.Trim();
        var requiredTierId = SelectedRequiredTier?.Id;
        var descriptionHtml = DescriptionMarkupService.ToStorageHtml(DescriptionEditSource);
        var licenseName = SelectedLicense?.Id;
        var licenseContent = BuildLicenseContent();
        var categoryIds = SelectedCategories
            .OfType<CategoryViewModel>()
            .Select(category => category.Id)
            .ToList();
        var normalizedCategoryIds = NormalizeCategoryIds(categoryIds);
        var dependencyProjectIds = _dependencyCardsLoaded
            ? Dependencies
                .Select(dependency => (int)dependency.ProjectId)
                .Where(projectId => projectId > 0)
                .Distinct()
                .ToList()
            : _originalDependencyProjectIds.ToList();
        var normalizedDependencyProjectIds = NormalizeDependencyProjectIds(dependencyProjectIds);
        var requiredDependencies = dependencyProjectIds.Count > 0
            ? string.Join(",", dependencyProjectIds)
            : "<null>";

        // Without a project the update object stays empty, so CanSave is false.
        var updates = new System.Text.Json.Nodes.JsonObject();
        if (Project is null)
        {
            return new ProjectChanges(
                name,
                altName,
                summary,
                repoUrl,
                requiredTierId,
                descriptionHtml,
                licenseName,
                licenseContent,
                categoryIds,
                normalizedCategoryIds,
                requiredDependencies,
                normalizedDependencyProjectIds,
                updates);
        }

        if (!IsRestrictedProject && !string.Equals(name, _originalProjectName, StringComparison.Ordinal))
        {
            updates["name"] = name;
        }
        if (!string.Equals(summary, _originalSummary, StringComparison.Ordinal))
        {
            updates["summary"] = JsonValueOrNullMarker(summary);
        }
        if (!IsRestrictedProject && !string.Equals(repoUrl, _originalRepoUrl, StringComparison.Ordinal))
        {
            updates["repoUrl"] = JsonValueOrNullMarker(repoUrl);
        }
        if (!IsRestrictedProject && requiredTierId != _originalRequiredTierId)
        {
            updates["requiredTierId"] = requiredTierId?.ToString() ?? "<null>";
        }
        if (!string.Equals(descriptionHtml, _originalDescriptionHtml, StringComparison.Ordinal))
        {
            updates["description"] = JsonValueOrNullMarker(descriptionHtml);
        }
        // The comparison uses sorted arrays, but the list sent keeps the selection order. For
        // example, selecting 4 and then 2 sends "4,2".
        if (!IsRestrictedProject && !normalizedCategoryIds.AsSpan().SequenceEqual(_originalCategoryIds))
        {
            updates["categories"] = string.Join(",", categoryIds);
        }
        if (!string.Equals(altName, _originalAltName, StringComparison.Ordinal))
        {
            updates["altName"] = JsonValueOrNullMarker(altName);
        }
        // Dependencies are sent only after the cards have loaded, so a tab that was never opened
        // cannot clear them.
        if (CanEditDependencies && _dependencyCardsLoaded && !normalizedDependencyProjectIds.AsSpan().SequenceEqual(_originalDependencyProjectIds))
        {
            updates["requiredDependencies"] = requiredDependencies;
        }
        // The license is sent as one JSON value, built by ApiService, whenever its id or its
        // content differs from the original.
        if (!IsRestrictedProject && (!string.Equals(licenseName, _originalLicenseName, StringComparison.Ordinal) || licenseContent != _originalLicenseContent))
        {
            updates["license"] = ApiService.BuildLicenseJson(licenseContent, licenseName);
        }
        if (!IsRestrictedProject && HasImageOperationChanges())
        {
            AddImageOperationChanges(updates);
        }

        return new ProjectChanges(
            name,
            altName,
            summary,
            repoUrl,
            requiredTierId,
            descriptionHtml,
            licenseName,
            licenseContent,
            categoryIds,
            normalizedCategoryIds,
            requiredDependencies,
            normalizedDependencyProjectIds,
            updates);
    }

    /// <summary>
    /// Any picked logo, deleted screenshot or pending upload means image operations must be built.
    /// </summary>
    private bool HasImageOperationChanges()
    {
        return _logoChanged
            || _deletedScreenshotIndices.Count > 0
            || _screenshotsPendingAdd.Count > 0;
    }

    /// <summary>
    /// For example, 4 original images, 1 deletion and 2 pending uploads give 5.
    /// </summary>
    private int CurrentScreenshotCount => _originalImagesCount - _deletedScreenshotIndices.Count + _screenshotsPendingAdd.Count;

    /// <summary>
    /// Sends the final image count together with the operation list; nothing is added when the list
    /// is empty.
    /// </summary>
    private void AddImageOperationChanges(System.Text.Json.Nodes.JsonObject updates)
    {
        var operations = BuildImageOps();
        if (operations.Count == 0)
        {
            return;
        }

        updates["images"] = CurrentScreenshotCount;
        updates["imagesOps"] = operations;
    }


    /// <summary>
    /// Orders the operations as logo delete, screenshot deletes in ascending order, renames that
    /// close the gaps, logo upload, then local uploads. For example, with 4 remote images, position
    /// 2 deleted and one local row added, the result is delete 2.webp, rename 3 to 2, rename 4 to
    /// 3, upload 4.webp. Each rename target was freed by a delete or an earlier rename.
    /// </summary>
    private System.Text.Json.Nodes.JsonArray BuildImageOps()
    {
        var operations = new System.Text.Json.Nodes.JsonArray();
        if (_logoChanged)
        {
            operations.Add(new System.Text.Json.Nodes.JsonObject
            {
                ["op"] = "delete",
                ["name"] = "logo.webp"
            });
        }

        foreach (var index in _deletedScreenshotIndices.OrderBy(value => value))
        {
            operations.Add(new System.Text.Json.Nodes.JsonObject
            {
                ["op"] = "delete",
                ["name"] = $"{index}.webp"
            });
        }

        var imageRows = GetImageOperationRows();
        // A remote row gets a rename when its current list position, 1-based, differs from its
        // stored index.
        for (var index = 1; index <= imageRows.Count; index++)
        {
            var screenshot = imageRows[index - 1];
            if (!screenshot.IsLocal && screenshot.Index > 0 && screenshot.Index != index)
            {
                operations.Add(new System.Text.Json.Nodes.JsonObject
                {
                    ["op"] = "rename",
                    ["from"] = $"{screenshot.Index}.webp",
                    ["to"] = $"{index}.webp"
                });
            }
        }

        if (_logoChanged)
        {
            operations.Add(new System.Text.Json.Nodes.JsonObject
            {
                ["op"] = "upload",
                ["name"] = "logo.webp",
                ["base64"] = _logoWebpBase64
            });
        }

        for (var index = 1; index <= imageRows.Count; index++)
        {
            var screenshot = imageRows[index - 1];
            if (!screenshot.IsLocal)
            {
                continue;
            }

            // Each local row records the name it uploads under. Save matches failures against
            // these names and ApplySavedScreenshotState carries them over. They are rewritten
            // every time the operations are built.
            screenshot.PendingUploadName = $"{index}.webp";
            operations.Add(new System.Text.Json.Nodes.JsonObject
            {
                ["op"] = "upload",
                ["name"] = screenshot.PendingUploadName,
                ["base64"] = screenshot.WebpBase64
            });
        }

        return operations;
    }

    /// <summary>
    /// Once the screenshots tab has loaded, or rows exist, the visible list is used. Otherwise
    /// placeholder rows are built from the counts, so rename operations can be computed without
    /// downloading any image.
    /// </summary>
    private List<ScreenshotRowViewModel> GetImageOperationRows()
    {
        if (_screenshotsLoadAttempted || Screenshots.Count > 0)
        {
            return Screenshots.ToList();
        }

        var rows = new List<ScreenshotRowViewModel>();
        for (var index = 1; index <= _originalImagesCount; index++)
        {
            if (_deletedScreenshotIndices.Contains(index))
            {
                continue;
            }

            rows.Add(new ScreenshotRowViewModel(
                index,
                null,
                null,
                null,
                null,
                DeleteScreenshot,
                canDelete: CanEditFullProject,
                remotePath: BuildScreenshotPath(Project!.ProjectId, index)));
        }

        rows.AddRange(_screenshotsPendingAdd);
        return rows;
    }

    /// <summary>
    /// A blank value is sent as the string "&lt;null&gt;" instead of an empty string.
    /// </summary>
    private static JsonNode JsonValueOrNullMarker(string value)
    {
        return System.Text.Json.Nodes.JsonValue.Create(string.IsNullOrWhiteSpace(value) ? "<null>" : value)!;
    }

    /// <summary>
    /// Collects every name made of letters, digits, underscores or hyphens followed by ".webp",
    /// ignoring case. For example, "failed: 2.webp, logo.webp" gives {"2.webp", "logo.webp"}.
    /// </summary>
    private static HashSet<string> ParseFailedImageNames(string message)
    {
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (Match match in Regex.Matches(message, @"[a-zA-Z0-9_\-]+\.webp", RegexOptions.IgnoreCase))
        {
            names.Add(match.Value);
        }

        return names;
    }

    /// <summary>
    /// Keeps only the names that parse as positive screenshot positions, so "logo.webp" is dropped.
    /// </summary>
    private static HashSet<string> ParseFailedScreenshotUploadNames(HashSet<string> failedImageNames)
    {
        var failedNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var name in failedImageNames)
        {
            if (ParseScreenshotIndex(name) > 0)
            {
                failedNames.Add(name);
            }
        }

        return failedNames;
    }

    /// <summary>
    /// Removes the 5-character ".webp" suffix and parses the rest. For example, "12.webp" gives 12,
    /// while "0.webp", "a.webp" and "12.png" give 0.
    /// </summary>
    private static int ParseScreenshotIndex(string name)
    {
        if (!name.EndsWith(".webp", StringComparison.OrdinalIgnoreCase))
        {
            return 0;
        }

        var withoutExtension = name[..^5];
        return int.TryParse(withoutExtension, out var imageIndex) && imageIndex > 0
            ? imageIndex
            : 0;
    }

    /// <summary>
    /// A pending upload name wins. A remote row falls back to "&lt;index&gt;.webp", and an unsaved
    /// row with no name gives an empty string.
    /// </summary>
    private static string GetScreenshotUploadName(ScreenshotRowViewModel screenshot)
    {
        if (!string.IsNullOrWhiteSpace(screenshot.PendingUploadName))
        {
            return screenshot.PendingUploadName;
        }

        return screenshot.Index > 0 ? $"{screenshot.Index}.webp" : "";
    }

    /// <summary>
    /// Looks up the license by the content's Type, falling back to LicenseName. The holder defaults
    /// to the configured default and the year defaults to the current year. Both are empty when no
    /// license matches. Custom text is kept only for a custom license. Setting SelectedLicense
    /// first may fill the holder and year through OnSelectedLicenseChanged, and the lines below
    /// then overwrite them.
    /// </summary>
    private void LoadLicense(Project project)
    {
        SelectedLicense = LicenseCatalog.FindById(project.LicenseContent?.Type ?? project.LicenseName);
        var content = project.LicenseContent ?? new ProjectLicenseContent();
        CopyrightHolder = SelectedLicense is not null ? content.Holder ?? _defaultCopyrightHolder : "";
        CopyrightYear = SelectedLicense is not null ? content.Year ?? DateTime.Now.Year.ToString() : "";
        CustomLicenseContent = SelectedLicense?.IsCustom == true ? content.Content ?? "" : "";
    }

    /// <summary>
    /// A custom license stores no holder or year. Other licenses store their trimmed values, with
    /// blanks stored as null.
    /// </summary>
    private ProjectLicenseContent BuildLicenseContent()
    {
        return new ProjectLicenseContent
        {
            Type = SelectedLicense?.Id,
            Holder = IsCustomLicenseSelected ? null : NullIfWhiteSpace(CopyrightHolder),
            Year = IsCustomLicenseSelected ? null : NullIfWhiteSpace(CopyrightYear),
            Content = BuildLicenseContentText()
        };
    }

    /// <summary>
    /// Only a custom license or "All Rights Reserved" stores text; for any other license the
    /// content is null.
    /// </summary>
    private string? BuildLicenseContentText()
    {
        if (IsCustomLicenseSelected)
        {
            return NullIfWhiteSpace(CustomLicenseContent);
        }

        return SelectedLicense?.Id == "All Rights Reserved"
            ? NullIfWhiteSpace(DisplayedLicenseContent)
            : null;
    }

    private static string? NullIfWhiteSpace(string value)
    {
        return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
    }

    /// <summary>
    /// The lazy loaders for screenshots, dependencies and releases each guard themselves with their
    /// own attempted flag, so switching back to a tab does not reload it.
    /// </summary>
    partial void OnActiveTabChanged(int value)
    {
        if (value == ScreenshotsTabIndex)
        {
            EnsureScreenshotsLoadedOnce();
        }

        if (value == DependenciesTabIndex)
        {
            _ = EnsureDependenciesLoadedOnceAsync();
        }

        if (value == ReleasesTabIndex)
        {
            _ = EnsureReleasesLoadedOnceAsync();
        }
    }

    /// <summary>
    /// Choosing "All Rights Reserved" fills a blank holder with the default and a blank year with
    /// the current year; other choices leave the fields unchanged.
    /// </summary>
    partial void OnSelectedLicenseChanged(LicenseOption? value)
    {
        if (value?.Id == "All Rights Reserved")
        {
            if (string.IsNullOrWhiteSpace(CopyrightHolder))
            {
                CopyrightHolder = _defaultCopyrightHolder;
            }

            if (string.IsNullOrWhiteSpace(CopyrightYear))
            {
                CopyrightYear = DateTime.Now.Year.ToString();
            }
        }
    }

    /// <summary>
    /// With five or more categories selected, only the selected ones remain selectable. Any change
    /// also re-checks SaveCommand, because saving needs at least one category.
    /// </summary>
    private void OnSelectedCategoriesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        var limitReached = SelectedCategories.Count >= 5;
        foreach (var category in AvailableCategories)
        {
            category.IsSelectable = !limitReached || SelectedCategories.Contains(category);
        }

        SaveCommand.NotifyCanExecuteChanged();
    }

    private void OnReleasesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        OnReleaseItemsChanged();
    }

    private void OnDependenciesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        OnDependencyItemsChanged();
    }

    private void OnDependencySearchResultsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        OnPropertyChanged(nameof(HasDependencySearchResults));
    }

    /// <summary>
    /// Any edit to the search text clears the results, so they always belong to the query that
    /// produced them.
    /// </summary>
    partial void OnDependencySearchTextChanged(string value)
    {
        DependencySearchResults.Clear();
    }

    /// <summary>
    /// Search rows cache their "added" state, so each row is refreshed when the dependency list
    /// changes. Save availability is re-checked too.
    /// </summary>
    private void OnDependencyItemsChanged()
    {
        OnPropertyChanged(nameof(HasNoDependencies));
        foreach (var dependency in DependencySearchResults)
        {
            dependency.RefreshDependencyState();
        }

        SaveCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// Subscribes to the property changes of added rows and unsubscribes from removed ones, so
    /// changes in a row's image data update ScreenshotViewerItems.
    /// </summary>
    private void OnScreenshotsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.OldItems is not null)
        {
            foreach (ScreenshotRowViewModel screenshot in e.OldItems)
            {
                screenshot.PropertyChanged -= OnScreenshotPropertyChanged;
            }
        }

        if (e.NewItems is not null)
        {
            foreach (ScreenshotRowViewModel screenshot in e.NewItems)
            {
                screenshot.PropertyChanged += OnScreenshotPropertyChanged;
            }
        }

        OnScreenshotItemsChanged();
    }

    private void OnScreenshotPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(ScreenshotRowViewModel.ImageSource)
            or nameof(ScreenshotRowViewModel.ImageByteSize)
            or nameof(ScreenshotRowViewModel.ImageBytes))
        {
            OnPropertyChanged(nameof(ScreenshotViewerItems));
        }
    }

    /// <summary>
    /// Raises the properties derived from the row count. An empty list closes the viewer and clears
    /// the selection; otherwise a selection past the end moves to the last row.
    /// </summary>
    private void OnScreenshotItemsChanged()
    {
        OnPropertyChanged(nameof(ScreenshotCountSummary));
        OnPropertyChanged(nameof(HasNoScreenshots));
        OnPropertyChanged(nameof(ScreenshotViewerItems));
        if (Screenshots.Count == 0)
        {
            SelectedScreenshotIndex = -1;
            IsScreenshotViewerOpen = false;
            return;
        }

        if (SelectedScreenshotIndex >= Screenshots.Count)
        {
            SelectedScreenshotIndex = Screenshots.Count - 1;
        }
    }

    /// <summary>
    /// Raises the release properties that depend on Releases.Count.
    /// </summary>
    private void OnReleaseItemsChanged()
    {
        OnPropertyChanged(nameof(HasNoReleases));
        OnPropertyChanged(nameof(CanLoadMoreReleases));
        OnPropertyChanged(nameof(IsReleaseListComplete));
        OnPropertyChanged(nameof(IsReleaseListOverlayVisible));
        OnPropertyChanged(nameof(ReleaseListOverlayText));
    }

    /// <summary>
    /// One snapshot of the trimmed current values, their normalized forms and the JSON updates.
    /// Save writes these values back to the project and to the originals.
    /// </summary>
    private sealed record ProjectChanges(
        string Name,
        string AltName,
        string Summary,
        string RepoUrl,
        long? RequiredTierId,
        string DescriptionHtml,
        string? LicenseName,
        ProjectLicenseContent LicenseContent,
        List<int> CategoryIds,
        int[] NormalizedCategoryIds,
        string RequiredDependencies,
        int[] NormalizedDependencyProjectIds,
        System.Text.Json.Nodes.JsonObject Updates);
}
