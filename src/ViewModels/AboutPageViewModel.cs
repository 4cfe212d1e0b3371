/*
 * Backs the About page: it shows app and version details, drives one update button and renders a
 * localized changelog. Update-related properties read UpdateService on every get, and
 * OnUpdateServicePropertyChanged re-raises all of them whenever the service reports any change.
 * The changelog is loaded once in the constructor, and RefreshDisplayedChangelog rebuilds
 * DisplayedChangelog when the expand state or culture changes. RunPrimaryActionAsync picks
 * restart, download or check from the service's current state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Creator.Models;
using CalveTro.Creator.Services;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.ViewModels;

/// <summary>
/// 关于页面视图模型
/// </summary>
public partial class AboutPageViewModel : ViewModelBase
{
    private readonly UpdateService _updateService;
    private readonly LocalizationService _localization;
    private readonly IReadOnlyList<ChangelogRelease> _changelogReleases;

    public AboutPageViewModel(
        UpdateService? updateService = null,
        LocalizationService? localization = null)
    {
        // The localization instance is resolved first so a default UpdateService gets the same
        // one; the changelog must be loaded before RefreshDisplayedChangelog reads it, and events
        // are hooked only once initial state exists.
        _localization = localization ?? LocalizationService.Instance;
        _updateService = updateService ?? new UpdateService(localization: _localization);
        HasChangelogLoadError = !ChangelogCatalog.TryLoad(out _changelogReleases);
        RefreshDisplayedChangelog();
        _updateService.PropertyChanged += OnUpdateServicePropertyChanged;
        _localization.CultureChanged += OnCultureChanged;
    }

    public UpdateService UpdateService => _updateService;

    /// <summary>
    /// 应用名称
    /// </summary>
    public string AppName => "CalveTro Creator";

    /// <summary>
    /// 当前版本号
    /// </summary>
    public string CurrentVersion =>
        string.IsNullOrWhiteSpace(_updateService.CurrentVersion)
            ? GetAssemblyVersion()
            : _updateService.CurrentVersion;

    /// <summary>
    /// Falls back to localized placeholder text when the service has no feed or target version,
    /// which is why these two are re-raised on culture change.
    /// </summary>
    public string FeedUrl =>
        string.IsNullOrWhiteSpace(_updateService.FeedUrl)
            ? _localization.GetString("About.Update.FeedNotConfigured")
            : _updateService.FeedUrl;

    public string TargetVersion =>
        string.IsNullOrWhiteSpace(_updateService.TargetVersion)
            ? _localization.GetString("About.Update.TargetNone")
            : _updateService.TargetVersion;

    /// <summary>
    /// While downloading, the progress value fills the format placeholder, so 42 yields the
    /// Downloading text with 42, until finalizing replaces it; every unlisted state offers a new
    /// check.
    /// </summary>
    public string PrimaryActionText => _updateService.State switch
    {
        AppUpdateState.UpdateAvailable => _localization.GetString("About.Update.Action.Download"),
        AppUpdateState.ReadyToRestart => _localization.GetString("About.Update.Action.Restart"),
        AppUpdateState.Downloading => _updateService.IsFinalizing
            ? _localization.GetString("About.Update.Action.Finalizing")
            : string.Format(_localization.GetString("About.Update.Action.Downloading"), _updateService.DownloadProgress),
        AppUpdateState.Checking => _localization.GetString("About.Update.Action.Checking"),
        _ => _localization.GetString("About.Update.Action.Check")
    };

    public bool CanUsePrimaryAction => _updateService.CanRunPrimaryAction;

    public bool ShowDownloadProgress => _updateService.State == AppUpdateState.Downloading;

    public int DownloadProgress => _updateService.DownloadProgress;

    [ObservableProperty]
    private bool _isChangelogExpanded;

    [ObservableProperty]
    private IReadOnlyList<ChangelogDisplayEntry> _displayedChangelog = Array.Empty<ChangelogDisplayEntry>();

    public bool HasChangelogLoadError { get; }

    /// <summary>
    /// Both flags are false after a load error, leaving the view to show the error;
    /// HasMoreChangelog decides whether the show-all toggle is worth offering.
    /// </summary>
    public bool HasChangelog => !HasChangelogLoadError && _changelogReleases.Count > 0;

    public bool HasNoChangelog => !HasChangelogLoadError && _changelogReleases.Count == 0;

    public bool HasMoreChangelog => _changelogReleases.Count > 1;

    public string ChangelogToggleText => IsChangelogExpanded
        ? _localization.GetString("About.Changelog.Collapse")
        : _localization.GetString("About.Changelog.ShowAll");

    /// <summary>
    /// Enablement follows CanRunPrimaryAction and is refreshed by NotifyCanExecuteChanged in
    /// OnUpdateServicePropertyChanged; states are tested in the order restart, download, then
    /// check.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanUsePrimaryAction))]
    private async Task RunPrimaryActionAsync()
    {
        if (_updateService.State == AppUpdateState.ReadyToRestart)
        {
            _updateService.ApplyUpdatesAndRestart();
            return;
        }

        if (_updateService.State == AppUpdateState.UpdateAvailable)
        {
            await _updateService.DownloadUpdateAsync();
            return;
        }

        await _updateService.CheckForUpdatesAsync();
    }

    [RelayCommand]
    private void ToggleChangelog()
    {
        // The generated setter only notifies IsChangelogExpanded, so the list and toggle text are
        // refreshed by hand.
        IsChangelogExpanded = !IsChangelogExpanded;
        RefreshDisplayedChangelog();
        OnPropertyChanged(nameof(ChangelogToggleText));
    }

    [RelayCommand]
    private void OpenUserAgreement()
    {
        ExternalLinkLauncher.Open(LegalDocumentLinks.UserAgreementUrl);
    }

    [RelayCommand]
    private void OpenPrivacyPolicy()
    {
        ExternalLinkLauncher.Open(LegalDocumentLinks.PrivacyPolicyUrl);
    }

    [RelayCommand]
    private void OpenThirdPartySharing()
    {
        ExternalLinkLauncher.Open(LegalDocumentLinks.ThirdPartySharingUrl);
    }

    [RelayCommand]
    private void OpenCreatorRevenuePlan()
    {
        ExternalLinkLauncher.Open(LegalDocumentLinks.CreatorRevenuePlanUrl);
    }

    /// <summary>
    /// Any service change re-raises every derived property, since each reads service state on each
    /// get.
    /// </summary>
    private void OnUpdateServicePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        OnPropertyChanged(nameof(FeedUrl));
        OnPropertyChanged(nameof(CurrentVersion));
        OnPropertyChanged(nameof(TargetVersion));
        OnPropertyChanged(nameof(PrimaryActionText));
        OnPropertyChanged(nameof(CanUsePrimaryAction));
        OnPropertyChanged(nameof(ShowDownloadProgress));
        OnPropertyChanged(nameof(DownloadProgress));
        RunPrimaryActionCommand.NotifyCanExecuteChanged();
    }

    /// <summary>
    /// CurrentVersion and DownloadProgress hold no localized text and are not re-raised; the
    /// changelog is rebuilt so change lists switch culture.
    /// </summary>
    private void OnCultureChanged(object? sender, EventArgs e)
    {
        OnPropertyChanged(nameof(FeedUrl));
        OnPropertyChanged(nameof(TargetVersion));
        OnPropertyChanged(nameof(PrimaryActionText));
        OnPropertyChanged(nameof(ChangelogToggleText));
        RefreshDisplayedChangelog();
    }

    private void RefreshDisplayedChangelog()
    {
        // Collapsed shows only the first release in catalog order; an empty catalog yields an
        // empty array, and the arrays make the bound list a fixed snapshot.
        var releases = IsChangelogExpanded ? _changelogReleases : _changelogReleases.Take(1);
        DisplayedChangelog = releases.Select(release =>
            new ChangelogDisplayEntry(
                release.Version,
                release.Date.ToString("yyyy-MM-dd"),
                GetLocalizedChanges(release)
                    .Select(change => new ChangelogDisplayChange(change))
                    .ToArray())).ToArray();
    }

    /// <summary>
    /// Picks the current culture's list by exact name such as zh-CN, even if that list is empty,
    /// then en-US, then the first culture with entries, else an empty list.
    /// </summary>
    private IReadOnlyList<string> GetLocalizedChanges(ChangelogRelease release)
    {
        if (release.Changes.TryGetValue(_localization.CurrentCulture.Name, out var changes))
            return changes;

        if (release.Changes.TryGetValue("en-US", out changes))
            return changes;

        return release.Changes.Values
            .FirstOrDefault(currentChanges => currentChanges.Count > 0)
            ?? Array.Empty<string>();
    }

    /// <summary>
    /// Used only when the service reports no version; build metadata after '+' is cut, so
    /// 1.2.3+abc123 becomes 1.2.3, otherwise the assembly version or 0.0.0 is returned.
    /// </summary>
    private static string GetAssemblyVersion()
    {
        var assembly = typeof(AboutPageViewModel).Assembly;
        var informationalVersion = assembly.GetCustomAttribute<System.Reflection.AssemblyInformationalVersionAttribute>()?.InformationalVersion;
        if (!string.IsNullOrWhiteSpace(informationalVersion))
        {
            return informationalVersion.Split('+', StringSplitOptions.None)[0];
        }

        return assembly.GetName().Version?.ToString() ?? "0.0.0";
    }
}
