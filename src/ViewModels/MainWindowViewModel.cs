/*
 * Acts as the main window's view model, tying navigation, the project, release and subscription
 * sub-pages, the options form and startup prompts together. The constructor builds each sub-page
 * view model and connects them through callbacks, so one page's actions change RightPanelState or
 * trigger another page's reload. Download, update and page notifications all go through the single
 * ShowNotification delegate set by the window. Proxy and language options are edited against saved
 * snapshots, and a PropertyChanged handler keeps HasUnsavedChanges current. That handler is
 * detached while the code itself rewrites those fields.
 */
using System;
using System.Threading.Tasks;
using Avalonia.Controls.Notifications;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Creator.Services;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;
using Velopack;

namespace CalveTro.Creator.ViewModels;

public partial class MainWindowViewModel : ViewModelBase
{
    /// <summary>
    /// Session token used to load release details and game versions; when it is null or blank,
    /// release editing uses the release object as passed.
    /// </summary>
    private readonly string? _token;
    private readonly DownloadService _downloadService;
    private readonly LocalizationService _localization;
    private readonly UpdateService _updateService;

    /// <summary>
    /// Navigation index: 0 accounts, 1 projects, 2 packs, 3 subscriptions, 5 options, 6 about;
    /// index 4 matches none of the flags below, so each of them reads false for it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsAccountsPage))]
    [NotifyPropertyChangedFor(nameof(IsProjectsPage))]
    [NotifyPropertyChangedFor(nameof(IsSubscriptionsPage))]
    [NotifyPropertyChangedFor(nameof(IsPacksPage))]
    [NotifyPropertyChangedFor(nameof(IsOptionsPage))]
    [NotifyPropertyChangedFor(nameof(IsAboutPage))]
    private int _selectedNavIndex;

    public bool IsAccountsPage => SelectedNavIndex == 0;
    public bool IsProjectsPage => SelectedNavIndex == 1;
    public bool IsSubscriptionsPage => SelectedNavIndex == 3;
    public bool IsPacksPage => SelectedNavIndex == 2;
    public bool IsOptionsPage => SelectedNavIndex == 5;
    public bool IsAboutPage => SelectedNavIndex == 6;

    public AccountsPageViewModel AccountsPage { get; }
    public ProjectListPageViewModel ProjectListPage { get; }
    public ProjectCreatePageViewModel ProjectCreatePage { get; }
    public ProjectEditPageViewModel ProjectEditPage { get; }
    public ReleaseFormPageViewModel ReleaseFormPage { get; }
    public SubscriptionPageViewModel SubscriptionPage { get; }
    public AboutPageViewModel AboutPage { get; }

    [ObservableProperty]
    private bool _isConsentDialogVisible;
    public ConsentDialogViewModel ConsentDialog { get; }
    public DownloadService DownloadService => _downloadService;
    public UpdateService UpdateService => _updateService;

    /// <summary>
    /// Chooses which projects-area sub-page is shown; only the callbacks wired in the constructor
    /// change it.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsProjectsState))]
    [NotifyPropertyChangedFor(nameof(IsCreateProjectState))]
    [NotifyPropertyChangedFor(nameof(IsEditProjectState))]
    [NotifyPropertyChangedFor(nameof(IsReleaseFormState))]
    private RightPanelState _rightPanelState;

    public bool IsProjectsState => RightPanelState == RightPanelState.Projects;

    public bool IsCreateProjectState => RightPanelState == RightPanelState.CreateProject;

    public bool IsEditProjectState => RightPanelState == RightPanelState.EditProject;

    public bool IsReleaseFormState => RightPanelState == RightPanelState.ReleaseForm;

    public LanguageOption[] SupportedLanguages => _localization.SupportedLanguages;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsProxyNone))]
    [NotifyPropertyChangedFor(nameof(IsProxyHttp))]
    [NotifyPropertyChangedFor(nameof(IsProxySocks5))]
    [NotifyPropertyChangedFor(nameof(IsProxyEnabled))]
    private ProxyType _selectedProxyType;

    /// <summary>
    /// Radio-button style binding: setting false is ignored and only the option being checked
    /// writes SelectedProxyType, so unchecking the old option cannot clear the type.
    /// </summary>
    public bool IsProxyNone
    {
        get => SelectedProxyType == ProxyType.None;
        set
        {
            if (value)
                SelectedProxyType = ProxyType.None;
        }
    }

    public bool IsProxyHttp
    {
        get => SelectedProxyType == ProxyType.Http;
        set
        {
            if (value)
                SelectedProxyType = ProxyType.Http;
        }
    }

    public bool IsProxySocks5
    {
        get => SelectedProxyType == ProxyType.Socks5;
        set
        {
            if (value)
                SelectedProxyType = ProxyType.Socks5;
        }
    }

    public bool IsProxyEnabled => SelectedProxyType != ProxyType.None;

    [ObservableProperty]
    private LanguageOption _selectedLanguage;

    [ObservableProperty]
    private bool _hasUnsavedChanges;
    /// <summary>
    /// Language last loaded or saved, compared in CheckDirty and restored by CancelOptionsChanges.
    /// </summary>
    private LanguageOption _languageSnapshot;

    [ObservableProperty]
    private string _proxyHost = "";

    /// <summary>
    /// Kept as text for the input box; BuildCurrentSettings parses it and turns anything invalid
    /// into port 0.
    /// </summary>
    [ObservableProperty]
    private string _proxyPort = "8080";

    [ObservableProperty]
    private string _proxyUsername = "";

    [ObservableProperty]
    private string _proxyPassword = "";

    /// <summary>
    /// Proxy settings last loaded or saved; CheckDirty compares the current form against it by
    /// value.
    /// </summary>
    private ProxySettings _snapshot = new();

    public Action? OnLogoutRequested { get; set; }
    /// <summary>
    /// Set by the window; until then every notification raised here is dropped through the
    /// null-conditional calls.
    /// </summary>
    public Action<string, string, NotificationType>? ShowNotification { get; set; }

    /// <summary>
    /// Each omitted dependency falls back to a new instance or, for localization, the shared
    /// LocalizationService.Instance.
    /// </summary>
    public MainWindowViewModel(string? token = null, UserInfo? userInfo = null, DownloadService? downloadService = null, LocalizationService? localization = null, UpdateService? updateService = null)
    {
        _token = token;
        _downloadService = downloadService ?? new DownloadService();
        _localization = localization ?? LocalizationService.Instance;
        _updateService = updateService ?? new UpdateService(null, _localization);
        AccountsPage = new AccountsPageViewModel(userInfo, _localization)
        {
            OnLogoutRequested = () => OnLogoutRequested?.Invoke()
        };
        ProjectListPage = new ProjectListPageViewModel();
        ProjectCreatePage = new ProjectCreatePageViewModel();
        ProjectEditPage = new ProjectEditPageViewModel();
        ReleaseFormPage = new ReleaseFormPageViewModel();
        SubscriptionPage = new SubscriptionPageViewModel();
        AboutPage = new AboutPageViewModel(_updateService, _localization);
        ProjectEditPage.DownloadService = _downloadService;
        _downloadService.DownloadCompleted += item => ShowNotification?.Invoke(
            _localization.GetString("Notification.DownloadComplete"), item.FileName, NotificationType.Success);
        // A failed download shows its error message, or the file name when the message is blank.
        _downloadService.DownloadFailed += item => ShowNotification?.Invoke(
            _localization.GetString("Notification.DownloadFailed"),
            string.IsNullOrWhiteSpace(item.ErrorMessage) ? item.FileName : item.ErrorMessage,
            NotificationType.Error);
        _updateService.UpdateAvailable += (UpdateInfo update) => ShowNotification?.Invoke(
            _localization.GetString("Notification.UpdateAvailable"),
            string.Format(_localization.GetString("Notification.UpdateAvailableMessage"), update.TargetFullRelease.Version),
            NotificationType.Information);
        // The category and tier lookups run unawaited, so the create form opens at once while they
        // load.
        ProjectListPage.OnCreateProject = () =>
        {
            _ = ProjectListPage.LoadCategoriesOnceAsync();
            _ = ProjectListPage.LoadSubscriptionTiersOnceAsync();
            RightPanelState = RightPanelState.CreateProject;
        };
        ProjectListPage.OnEditProject = (Project project) =>
        {
            _ = ProjectListPage.LoadCategoriesOnceAsync();
            _ = ProjectListPage.LoadSubscriptionTiersOnceAsync();
            OpenProject(project);
        };
        ProjectListPage.ShowApiNotification = notification =>
            ShowNotification?.Invoke(notification.Title, notification.Content, notification.Type);
        SubscriptionPage.ShowNotification = (title, message, type) => ShowNotification?.Invoke(title, message, type);
        // The panel switches back before the form is reset, so the reset happens on a page that is
        // no longer shown.
        ProjectCreatePage.OnCancel = () =>
        {
            RightPanelState = RightPanelState.Projects;
            ProjectCreatePage.Reset();
        };
        ProjectCreatePage.OnProjectCreated = OnProjectCreated;
        ProjectCreatePage.ShowApiNotification = notification =>
            ShowNotification?.Invoke(notification.Title, notification.Content, notification.Type);
        ProjectEditPage.OnCancel = () =>
        {
            ProjectEditPage.ClearImageCache();
            RightPanelState = RightPanelState.Projects;
        };
        ProjectEditPage.OnNewRelease = StartNewRelease;
        ProjectEditPage.OnEditRelease = release => StartEditRelease(release);
        ProjectEditPage.OnProjectSaved = ProjectListPage.UpdateDisplayedProject;
        ProjectEditPage.OnProjectDeleted = OnProjectDeleted;
        ProjectEditPage.ShowApiNotification = notification =>
            ShowNotification?.Invoke(notification.Title, notification.Content, notification.Type);
        ReleaseFormPage.OnCancel = ReturnToReleases;
        ReleaseFormPage.OnSubmitted = ReturnToReleasesAndRefresh;
        ReleaseFormPage.OnReleaseSubmitted = release => ShowNotification?.Invoke(
            _localization.GetString("Notification.ReleaseSaved"),
            string.Format(_localization.GetString("Notification.ReleaseSavedMessage"), release.VersionName),
            NotificationType.Success);
        // Lets the editor show whether a failed release is being cleaned up while the release form
        // is open.
        ReleaseFormPage.OnReleaseCleanupChanged = value => ProjectEditPage.IsCleaningFailedRelease = value;
        ReleaseFormPage.ShowNotification = (title, message, type) => ShowNotification?.Invoke(title, message, type);
        var defaultCopyrightHolder = string.IsNullOrWhiteSpace(userInfo?.NickName)
            ? userInfo?.UserName ?? ""
            : userInfo.NickName;
        ProjectCreatePage.SetDefaultCopyrightHolder(defaultCopyrightHolder);
        ProjectEditPage.SetDefaultCopyrightHolder(defaultCopyrightHolder);
        ReleaseFormPage.CurrentUserName = string.IsNullOrWhiteSpace(userInfo?.UserName)
            ? userInfo?.NickName ?? ""
            : userInfo.UserName;
        ReleaseFormPage.CurrentToken = token;
        // Saved values go into the backing fields rather than the generated properties, so no
        // PropertyChanged fires and the dirty check is not run before the handler is attached
        // below.
        var settings = ProxySettingsStore.Load();
        _selectedProxyType = settings.Type;
        _proxyHost = settings.Host;
        _proxyPort = settings.Port.ToString();
        _proxyUsername = settings.Username;
        _proxyPassword = settings.Password;
        // Copies the loaded settings so that later edits are compared against an unchanged
        // snapshot.
        _snapshot = settings with { };
        _selectedLanguage = _localization.CurrentLanguage;
        _languageSnapshot = _selectedLanguage;
        PropertyChanged += OnProxyPropertyChanged;
        // With the default index 0, IsProjectsPage is false and this returns without loading; the
        // project list loads once navigation sets index 1.
        _ = LoadProjectsPageInitialDataAsync();
        ConsentDialog = new ConsentDialogViewModel();
        ConsentDialog.OnAgreed = () =>
        {
            ConsentStore.Save(userInfo?.UserId ?? 0L, userInfo?.UserName);
            IsConsentDialogVisible = false;
        };
        // A missing user is checked and saved under id 0 and a null user name.
        IsConsentDialogVisible = !ConsentStore.HasAgreed(userInfo?.UserId ?? 0L, userInfo?.UserName);
    }

    public void StartUpdateCheckOnStartup()
    {
        _ = CheckForUpdatesOnStartupAsync();
    }

    /// <summary>
    /// Loads the project list only while the projects page is the selected one.
    /// </summary>
    private async Task LoadProjectsPageInitialDataAsync()
    {
        if (!IsProjectsPage)
        {
            return;
        }

        await ProjectListPage.EnsureInitialDataLoadedAsync();
    }

    private async Task CheckForUpdatesOnStartupAsync()
    {
        // Waits 1.2 seconds after startup before asking the update service to check.
        await Task.Delay(1200);
        await _updateService.CheckForUpdatesAsync(true);
    }

    /// <summary>
    /// Generated-property hook: index 1 loads the project list and index 3 loads subscriptions;
    /// other indices load nothing.
    /// </summary>
    partial void OnSelectedNavIndexChanged(int value)
    {
        if (value == 1)
        {
            _ = LoadProjectsPageInitialDataAsync();
            return;
        }

        if (value == 3)
        {
            _ = SubscriptionPage.EnsureLoadedAsync();
        }
    }

    /// <summary>
    /// The list is refreshed and the new project is loaded into the editor before the panel
    /// switches, then the create form is cleared for next use.
    /// </summary>
    private void OnProjectCreated(Project project)
    {
        ProjectListPage.Refresh();
        ProjectEditPage.LoadProject(project);
        RightPanelState = RightPanelState.EditProject;
        ProjectCreatePage.Reset();
    }

    /// <summary>
    /// Shows the editor at once, while the project detail loads in the background.
    /// </summary>
    private void OpenProject(Project project)
    {
        RightPanelState = RightPanelState.EditProject;
        _ = ProjectEditPage.LoadProjectDetailAsync(project);
    }

    private void OnProjectDeleted(Project project)
    {
        ProjectListPage.Refresh();
        RightPanelState = RightPanelState.Projects;
    }

    /// <summary>
    /// Does nothing when no project is open or the editor does not allow a new release.
    /// </summary>
    private void StartNewRelease()
    {
        if (ProjectEditPage.Project == null || !ProjectEditPage.CanCreateRelease)
            return;
        ReleaseFormPage.StartCreate(ProjectEditPage.Project);
        RightPanelState = RightPanelState.ReleaseForm;
        _ = ReleaseFormPage.EnsureGameVersionsLoadedAsync(_token);
    }

    /// <summary>
    /// Async void because it runs as an editor callback; the project id is taken before any await
    /// so the check after loading can tell whether the user moved on.
    /// </summary>
    private async void StartEditRelease(Release release)
    {
        var projectId = ProjectEditPage.Project?.ProjectId;
        if (ProjectEditPage.Project == null)
            return;
        // Refreshes the project detail first and stops if the editor no longer holds a project
        // afterwards.
        await ProjectEditPage.RefreshCurrentProjectDetailAsync();
        if (ProjectEditPage.Project == null)
            return;
        var editableRelease = await LoadReleaseDetailForEditAsync(release);
        // The user may have left the editor or opened another project while the detail loaded.
        if (ProjectEditPage.Project?.ProjectId != projectId || RightPanelState != RightPanelState.EditProject)
            return;
        ReleaseFormPage.StartEdit(ProjectEditPage.Project, editableRelease);
        RightPanelState = RightPanelState.ReleaseForm;
        _ = ReleaseFormPage.EnsureGameVersionsLoadedAsync(_token);
    }

    /// <summary>
    /// Falls back to the passed release when there is no token, when FileId is 0, when the API
    /// returns null, or when the call throws; only a thrown error is reported to the user.
    /// </summary>
    private async Task<Release> LoadReleaseDetailForEditAsync(Release release)
    {
        if (string.IsNullOrWhiteSpace(_token) || release.FileId == 0)
            return release;
        try
        {
            var detail = await ApiService.GetReleaseFileDetailAsync(_token, release.FileId);
            if (detail == null)
                return release;
            // Gives the fetched detail the list entry's Id before it is returned for editing.
            detail.Id = release.Id;
            return detail;
        }
        catch (Exception ex)
        {
            ShowNotification?.Invoke(
                _localization.GetString("Notification.ReleaseLoadFailed"),
                ex.Message,
                NotificationType.Error);
            return release;
        }
    }

    /// <summary>
    /// Reopens the current project's release list, if a project is open, before switching the panel
    /// back to the editor.
    /// </summary>
    private void ReturnToReleases()
    {
        var project = ProjectEditPage.Project;
        if (project != null)
            ProjectEditPage.ShowReleases(project);
        RightPanelState = RightPanelState.EditProject;
    }

    /// <summary>
    /// Used after a submit so that the release list reloads the page it was showing.
    /// </summary>
    private void ReturnToReleasesAndRefresh()
    {
        ReturnToReleases();
        ProjectEditPage.RefreshCurrentReleasePage();
    }

    /// <summary>
    /// Re-checks the dirty flag only for the option fields; other property changes, including
    /// HasUnsavedChanges itself, are ignored, so setting the flag cannot loop.
    /// </summary>
    private void OnProxyPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(SelectedProxyType) or nameof(ProxyHost) or nameof(ProxyPort)
            or nameof(ProxyUsername) or nameof(ProxyPassword) or nameof(SelectedLanguage))
            CheckDirty();
    }

    private void CheckDirty()
    {
        // E.g. changing the port from "8080" to "8081" sets the flag, and typing "8080" back
        // clears it, because the settings are compared by value.
        HasUnsavedChanges = BuildCurrentSettings() != _snapshot || SelectedLanguage != _languageSnapshot;
    }

    private ProxySettings BuildCurrentSettings()
    {
        // Host and user name are trimmed but the password is kept as typed; a port outside 1 to
        // 65535 or non-numeric text such as "abc" or "70000" becomes 0.
        return new ProxySettings
        {
            Type = SelectedProxyType,
            Host = ProxyHost.Trim(),
            Port = int.TryParse(ProxyPort, out var port) && port >= 1 && port <= 65535 ? port : 0,
            Username = ProxyUsername.Trim(),
            Password = ProxyPassword
        };
    }

    [RelayCommand]
    private void CancelOptionsChanges()
    {
        // Detaching the handler stops each restored field from re-running CheckDirty; the flag is
        // cleared explicitly at the end instead.
        PropertyChanged -= OnProxyPropertyChanged;
        SelectedProxyType = _snapshot.Type;
        ProxyHost = _snapshot.Host;
        ProxyPort = _snapshot.Port.ToString();
        ProxyUsername = _snapshot.Username;
        ProxyPassword = _snapshot.Password;
        SelectedLanguage = _languageSnapshot;
        PropertyChanged += OnProxyPropertyChanged;
        // Reapplies the snapshot language's culture when one is set.
        if (SelectedLanguage != null)
            _localization.ApplyCulture(SelectedLanguage.Culture);
        HasUnsavedChanges = false;
    }

    [RelayCommand]
    private void SaveProxySettings()
    {
        // Normalizes the form values, persists them and applies them to ApiService's proxy
        // configuration in that order.
        var settings = ProxySettingsStore.Normalize(BuildCurrentSettings());
        ProxySettingsStore.Save(settings);
        ApiService.ConfigureProxy(settings);
        // The language is saved only when it differs from the snapshot; otherwise languageToApply
        // stays null and nothing is written or reapplied.
        var languageToApply = Equals(SelectedLanguage, _languageSnapshot) ? null : SelectedLanguage;
        if (languageToApply != null)
            LanguageSettingsStore.Save(new LanguageSettings { LanguageCode = languageToApply.Code });
        // Writes the normalized values back into the form with the handler detached, so the
        // snapshot and the displayed values match and no dirty check runs in between.
        PropertyChanged -= OnProxyPropertyChanged;
        SelectedProxyType = settings.Type;
        ProxyHost = settings.Host;
        ProxyPort = settings.Port.ToString();
        ProxyUsername = settings.Username;
        ProxyPassword = settings.Password;
        PropertyChanged += OnProxyPropertyChanged;
        _snapshot = settings;
        _languageSnapshot = SelectedLanguage;
        HasUnsavedChanges = false;
        // The culture change is posted to the UI thread at Loaded priority, so it runs after the
        // snapshots and the flag have already been updated.
        if (languageToApply != null)
            Dispatcher.UIThread.Post(() =>
            {
                _localization.ApplyCulture(languageToApply.Culture);
            }, DispatcherPriority.Loaded);
    }
}
