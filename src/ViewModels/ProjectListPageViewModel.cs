/*
 * Every query change or refresh goes through LoadPageAsync, which reads the saved token and tags
 * each request with a load version, so only the newest response is applied. LoadMoreProjectsAsync
 * appends later pages, and the paging flags are raised together after each load. Categories and
 * subscription tiers load through shared once-only tasks that are forgotten on failure, so a later
 * call retries. Logo helpers are static and keep downloaded bitmaps in one cache keyed by URL,
 * which outlives any single instance.
 */
using System.Collections.ObjectModel;
using Avalonia.Media.Imaging;
using Avalonia.Platform;
using CalveTro.Creator.Services;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace CalveTro.Creator.ViewModels;

/// <summary>
/// The author's project list. Search, the game filter and sorting are done by the server, page by
/// page; changing any of them reloads page 1.
/// </summary>
public partial class ProjectListPageViewModel : ViewModelBase
{
    /// <summary>
    /// Used both as the requested page size and to work out the next page number in
    /// LoadMoreProjectsAsync.
    /// </summary>
    private const int PageSize = 10;
    /// <summary>
    /// Serves both as the filter value sent to the server and as the label shown for that game's
    /// option.
    /// </summary>
    private const string WorldOfWarcraft = "World of Warcraft";

    /// <summary>Logos already downloaded, by URL, so rows rebuilt by a reload show them at once.</summary>
    private static readonly Dictionary<string, Bitmap> LogoCache = [];

    private readonly LocalizationService _localization = LocalizationService.Instance;
    /// <summary>
    /// Kept in PascalCase for the IsSortedBy flags; ToServerColumn converts it for the request.
    /// </summary>
    private string _sortColumn = "DateCreated";
    /// <summary>
    /// Each load increments this value and remembers it; a load whose number is no longer current
    /// discards its response and leaves the flags alone.
    /// </summary>
    private int _loadVersion;
    /// <summary>
    /// Each end hint increments this value, so that only the most recent hint hides the overlay.
    /// </summary>
    private int _endHintVersion;
    private bool _isLoading;
    private bool _isLoadingMoreProjects;
    /// <summary>
    /// Stays false until some load has finished, which keeps the "no projects" and "complete" flags
    /// off before any data has come back.
    /// </summary>
    private bool _firstLoadAttempted;
    /// <summary>
    /// Memoized tasks, so that concurrent callers share a single run.
    /// </summary>
    private Task? _initialLoadTask;
    private Task? _categoriesTask;
    private Task? _subscriptionTiersTask;
    private string _projectListOverlayText = "";

    public ProjectListPageViewModel()
    {
        // The first option has an empty name and no icon, and stands for every game; its label
        // comes from the current culture.
        GameOptions =
        [
            new GameOption("", _localization.GetString("ProjectList.Filter.AllGames"), null!, true),
            new GameOption(WorldOfWarcraft, WorldOfWarcraft, LoadBitmap("avares://CalveTro.Creator/Assets/Games/Icons/WorldOfWarcraft.png"), false),
        ];
        // Assigns the backing field directly, so OnSelectedGameOptionChanged does not fire and the
        // constructor starts no load.
        _selectedGameOption = GameOptions[0];
        // A language change relabels the all-games option and the overlay text, since both are
        // localized strings held in memory.
        _localization.CultureChanged += (_, _) =>
        {
            GameOptions[0].DisplayName = _localization.GetString("ProjectList.Filter.AllGames");
            UpdateOverlayText();
        };
    }

    public Action? OnCreateProject { get; set; }
    public Action<Project>? OnEditProject { get; set; }
    public Action<ApiNotification>? ShowApiNotification { get; set; }

    public ObservableCollection<GameOption> GameOptions { get; }
    public ObservableCollection<ProjectRowViewModel> Projects { get; } = [];

    [ObservableProperty]
    private string _searchText = "";

    [ObservableProperty]
    private GameOption? _selectedGameOption;

    /// <summary>
    /// The server's total over all pages, not the number of rows loaded so far.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsProjectListComplete))]
    private int _projectTotal;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsProjectListOverlayVisible))]
    private bool _isProjectEndHintVisible;

    public bool IsSortAscending { get; private set; }
    public bool IsSortedByName => _sortColumn == "Name";
    public bool IsSortedByGame => _sortColumn == "Game";
    public bool IsSortedByDateCreated => _sortColumn == "DateCreated";
    public bool IsSortedByLastUpdated => _sortColumn == "LastUpdated";
    public bool IsSortedByDownloads => _sortColumn == "Downloads";

    /// <summary>
    /// For example, with 10 rows loaded and a total of 23, more can be loaded; this stays false
    /// while any load is running.
    /// </summary>
    public bool CanLoadMoreProjects => !_isLoading && Projects.Count < ProjectTotal;
    /// <summary>
    /// Requires a total above zero, so an empty result counts as "no projects found" rather than as
    /// complete.
    /// </summary>
    public bool IsProjectListComplete => _firstLoadAttempted && ProjectTotal > 0 && Projects.Count >= ProjectTotal;
    public bool ShowNoProjectsFound => _firstLoadAttempted && !_isLoading && Projects.Count == 0;
    public bool IsProjectListOverlayVisible => _isLoadingMoreProjects || IsProjectEndHintVisible;
    public string ProjectListOverlayText => _projectListOverlayText;

    /// <summary>
    /// Every keystroke starts a reload of page 1; the version check drops the responses of earlier
    /// keystrokes.
    /// </summary>
    partial void OnSearchTextChanged(string value) => _ = LoadPageAsync(1, replaceItems: true, force: false);

    partial void OnSelectedGameOptionChanged(GameOption? value) => _ = LoadPageAsync(1, replaceItems: true, force: false);

    [RelayCommand]
    private void CreateProject() => OnCreateProject?.Invoke();

    [RelayCommand]
    private void Sort(string column)
    {
        // The same column flips the direction; a new column starts ascending.
        IsSortAscending = column != _sortColumn || !IsSortAscending;
        _sortColumn = column;
        // Flags are raised for every column, because both the old and the new column change state.
        // For example, going from DateCreated descending to Name gives Name ascending, and
        // clicking Name again gives Name descending.
        OnPropertyChanged(nameof(IsSortAscending));
        OnPropertyChanged(nameof(IsSortedByName));
        OnPropertyChanged(nameof(IsSortedByGame));
        OnPropertyChanged(nameof(IsSortedByDateCreated));
        OnPropertyChanged(nameof(IsSortedByLastUpdated));
        OnPropertyChanged(nameof(IsSortedByDownloads));
        _ = LoadPageAsync(1, replaceItems: true, force: false);
    }

    [RelayCommand]
    public void Refresh() => _ = LoadPageAsync(1, replaceItems: true, force: true);

    /// <summary>
    /// Runs only once per instance, and later calls get the same task back.
    /// </summary>
    public Task EnsureInitialDataLoadedAsync() => _initialLoadTask ??= LoadInitialDataAsync();

    private async Task LoadInitialDataAsync()
    {
        // These run in sequence: categories load only after the first page, and tiers after the
        // categories.
        await LoadPageAsync(1, replaceItems: true, force: false);
        await LoadCategoriesOnceAsync();
        await LoadSubscriptionTiersOnceAsync();
    }

    public Task LoadCategoriesOnceAsync() => _categoriesTask ??= LoadOnceAsync(
        CategoryStore.EnsureLoadedAsync, () => _categoriesTask = null,
        "ProjectList.Notification.CategoriesLoadedTitle", "ProjectList.Notification.CategoriesLoadFailedTitle");

    /// <summary>
    /// Uses the same key for both titles, so success and failure notifications share one title.
    /// </summary>
    public Task LoadSubscriptionTiersOnceAsync() => _subscriptionTiersTask ??= LoadOnceAsync(
        SubscriptionTierStore.EnsureLoadedAsync, () => _subscriptionTiersTask = null,
        "Subscription.Notification.LoadFailed.Title", "Subscription.Notification.LoadFailed.Title");

    /// <summary>Runs a store load with the saved token; a failure is reported and forgotten, so a later call retries.</summary>
    private async Task LoadOnceAsync(Func<string, Task> load, Action forget, string successTitleKey, string failureTitleKey)
    {
        // Without a token the task is forgotten with no notification, so a call after sign-in
        // loads again.
        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token))
        {
            forget();
            return;
        }
        try
        {
            await load(token);
        }
        catch (Exception ex)
        {
            // Clearing the memoized task lets the next call retry.
            forget();
            ShowApiNotification?.Invoke(ApiNotification.FromResult(ApiResult.Error(ex.Message),
                _localization.GetString(successTitleKey), _localization.GetString(failureTitleKey)));
        }
    }

    public async Task LoadMoreProjectsAsync()
    {
        // The next page is computed from the rows already loaded: 20 rows give page 3. Forced, so
        // a missing token is reported.
        if (CanLoadMoreProjects)
            await LoadPageAsync(Projects.Count / PageSize + 1, replaceItems: false, force: true);
    }

    /// <summary>
    /// Shows the end-of-list overlay for 1.2 seconds, and only once the list is complete and idle.
    /// </summary>
    public async Task ShowProjectEndHintAsync()
    {
        if (!IsProjectListComplete || _isLoading)
            return;
        // Calling again while a hint is showing restarts the timer, because only the newest
        // version hides it.
        var hintVersion = ++_endHintVersion;
        IsProjectEndHintVisible = true;
        UpdateOverlayText();
        await Task.Delay(TimeSpan.FromMilliseconds(1200));
        if (hintVersion == _endHintVersion)
            IsProjectEndHintVisible = false;
    }

    public void UpdateDisplayedProject(Project project, bool isLogoLoadFailed)
    {
        // Updates only the loaded row with the same project id; if no row matches, nothing
        // happens.
        Projects.FirstOrDefault(row => row.ProjectId == project.ProjectId)?.UpdateProject(project, isLogoLoadFailed);
    }

    private async Task LoadPageAsync(int pageNum, bool replaceItems, bool force)
    {
        var token = TokenStore.Load();
        if (string.IsNullOrWhiteSpace(token))
        {
            // Background loads stay silent without a token; only forced loads report it.
            if (force)
            {
                ShowApiNotification?.Invoke(ApiNotification.FromResult(
                    ApiResult.Error(_localization.GetString("ProjectList.Notification.SignInRequired")),
                    _localization.GetString("ProjectList.Notification.ProjectsLoadedTitle"),
                    _localization.GetString("ProjectList.Notification.ProjectsLoadFailedTitle")));
            }
            return;
        }

        // A newer load (another query, or a refresh) makes this one's response stale.
        var loadVersion = ++_loadVersion;
        // Set only for appending loads, which decides whether the overlay reads "loading more" or
        // "end of list".
        _isLoadingMoreProjects = !replaceItems;
        _isLoading = true;
        UpdateOverlayText();
        RaisePagingChanged();
        try
        {
            // The all-games option sends no game filter at all.
            var game = SelectedGameOption is { IsAllGames: false } option ? option.Name : null;
            // Search text is trimmed, and blank text sends no search at all.
            var page = await ApiService.GetAuthorProjectsAsync(token, pageNum, PageSize, ToServerColumn(_sortColumn),
                IsSortAscending ? "asc" : "desc", string.IsNullOrWhiteSpace(SearchText) ? null : SearchText.Trim(), game);
            // A newer load owns the list now, so this response is dropped; the finally block also
            // leaves that load's flags alone.
            if (loadVersion != _loadVersion)
                return;
            // The old rows are cleared only once the new page has arrived, so they stay visible
            // during a reload.
            if (replaceItems)
                Projects.Clear();
            foreach (var project in page.Items)
                Projects.Add(new ProjectRowViewModel(project, p => OnEditProject?.Invoke(p)));
            // Set after the rows are added; its change notification also raises
            // IsProjectListComplete.
            ProjectTotal = page.Total;
        }
        catch (Exception ex)
        {
            // Failures of stale loads are not reported.
            if (loadVersion == _loadVersion)
            {
                ShowApiNotification?.Invoke(ApiNotification.FromResult(ApiResult.Error(ex.Message),
                    _localization.GetString("ProjectList.Notification.ProjectsLoadedTitle"),
                    _localization.GetString("ProjectList.Notification.ProjectsLoadFailedTitle")));
            }
        }
        finally
        {
            // Only the current load resets the busy flags, so an older load that finishes late
            // cannot end a newer one's loading state.
            if (loadVersion == _loadVersion)
            {
                _firstLoadAttempted = true;
                _isLoading = false;
                _isLoadingMoreProjects = false;
                RaisePagingChanged();
            }
        }
    }

    /// <summary>
    /// Lowercases only the first letter, so "LastUpdated" becomes "lastUpdated"; the column must
    /// not be empty.
    /// </summary>
    private static string ToServerColumn(string column) => char.ToLowerInvariant(column[0]) + column[1..];

    /// <summary>
    /// These flags are computed from several fields, so they are raised together after every change
    /// to the loading state.
    /// </summary>
    private void RaisePagingChanged()
    {
        OnPropertyChanged(nameof(CanLoadMoreProjects));
        OnPropertyChanged(nameof(IsProjectListComplete));
        OnPropertyChanged(nameof(ShowNoProjectsFound));
        OnPropertyChanged(nameof(IsProjectListOverlayVisible));
    }

    private void UpdateOverlayText()
    {
        // Whenever no appending load is running, the text is the end-of-list message.
        _projectListOverlayText = _localization.GetString(_isLoadingMoreProjects
            ? "ProjectList.Overlay.LoadingMore"
            : "ProjectList.Overlay.EndOfList");
        OnPropertyChanged(nameof(ProjectListOverlayText));
    }

    /// <summary>
    /// Loads an embedded asset through AssetLoader from an avares URI.
    /// </summary>
    public static Bitmap LoadBitmap(string uri) => new(AssetLoader.Open(new Uri(uri)));

    /// <summary>The project's own bitmap, else a logo already downloaded for the URL.</summary>
    public static Bitmap? GetLogoSource(string? logoUrl, Bitmap? logoBitmap)
    {
        // The project's own bitmap always wins; a null URL with no bitmap gives null.
        if (logoBitmap is not null || logoUrl is null)
            return logoBitmap;
        // Locked because downloads finishing on other threads write to the same shared cache.
        lock (LogoCache)
            return LogoCache.GetValueOrDefault(logoUrl);
    }

    /// <summary>Downloads the image at a CDN path or URL; never throws, and gives null on any failure.</summary>
    public static async Task<Bitmap?> LoadRemoteBitmapAsync(string? url)
    {
        // A blank URL returns null without touching the cache.
        if (string.IsNullOrWhiteSpace(url))
            return null;
        var image = await LoadRemoteImageAsync(url);
        if (image is null)
            return null;
        // The entry is keyed by the URL exactly as passed in, not the resolved one, and a later
        // download of the same URL replaces it.
        lock (LogoCache)
            LogoCache[url] = image.Bitmap;
        return image.Bitmap;
    }

    internal static async Task<RemoteImage?> LoadRemoteImageAsync(string remotePath)
    {
        try
        {
            // Paths that CdnService cannot resolve give null instead of starting a download.
            var resolved = CdnService.Resolve(remotePath);
            if (resolved is null)
                return null;
            var bytes = await ApiService.DownloadByteArrayAsync(resolved);
            using var stream = new MemoryStream(bytes);
            // Keeps the decoded bitmap together with the byte count and the raw bytes.
            return new RemoteImage(new Bitmap(stream), bytes.LongLength, bytes);
        }
        catch (Exception)
        {
            // Any failure, whether in the download or in decoding the image, ends as null.
            return null;
        }
    }
}
