/*
 * Wraps a Velopack UpdateManager in an observable state machine for the UI. The constructor picks
 * the starting state from the feed URL and install status. CheckForUpdatesAsync stores the found
 * UpdateInfo, which DownloadUpdateAsync needs and ApplyUpdatesAndRestart falls back to. Every
 * state, status and progress change is marshaled onto the Avalonia UI thread. During a download, a
 * DispatcherTimer switches the status to a finalizing message once progress stops moving, and
 * delta downloads have their progress rescaled. Status text is re-read from localization when the
 * culture changes.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using Velopack;

namespace CalveTro.Creator.Services;

public partial class UpdateService : ObservableObject
{
    private readonly LocalizationService _localization;
    private readonly string _feedUrl;
    /// <summary>
    /// Stays null when the feed URL is blank or UpdateManager construction throws; every public
    /// operation checks it first.
    /// </summary>
    private readonly UpdateManager? _manager;
    /// <summary>
    /// Set by a successful check and cleared when the check finds nothing; DownloadUpdateAsync
    /// refuses to run without it, and TargetVersion reads from it.
    /// </summary>
    private UpdateInfo? _availableUpdate;

    /// <summary>
    /// The generated setter raises IsBusy and CanRunPrimaryAction; HasUpdate and BadgeText are
    /// raised by hand in SetState.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsBusy))]
    [NotifyPropertyChangedFor(nameof(CanRunPrimaryAction))]
    private AppUpdateState _state;

    [ObservableProperty]
    private string _statusText;

    /// <summary>
    /// Holds the displayed percentage after ScaleDisplayProgress, not the raw value reported by the
    /// download.
    /// </summary>
    [ObservableProperty]
    private int _downloadProgress;

    /// <summary>
    /// Set by the stall timer and cleared again by any new raw progress value.
    /// </summary>
    [ObservableProperty]
    private bool _isFinalizing;

    /// <summary>
    /// Raw progress value at which a delta download is shown as a full bar.
    /// </summary>
    private const int DeltaDownloadRawMax = 70;

    /// <summary>
    /// Presents finalizing once no raw progress has arrived for this long.
    /// </summary>
    private static readonly TimeSpan StallThreshold = TimeSpan.FromMilliseconds(900);
    private DispatcherTimer? _stallTimer;
    private DateTime _lastProgressChangeUtc;
    private bool _isDeltaDownload;

    /// <summary>
    /// Reset to 0 when a download starts, so an initial report of 0 is treated as a repeat and does
    /// not reset the stall watch.
    /// </summary>
    private int _lastRawProgress = -1;

    /// <summary>
    /// Assigns the backing fields directly, so construction raises no property-change
    /// notifications.
    /// </summary>
    public UpdateService(string? feedUrl = null, LocalizationService? localization = null)
    {
        _localization = localization ?? LocalizationService.Instance;
        _feedUrl = feedUrl?.Trim() ?? "";

        // With no feed there is no manager, so IsConfigured stays false and no primary action can
        // run.
        if (string.IsNullOrWhiteSpace(_feedUrl))
        {
            _state = AppUpdateState.NotConfigured;
            _statusText = _localization.GetString("About.Update.NotConfigured");
            _localization.CultureChanged += OnCultureChanged;
            return;
        }

        try
        {
            // If construction or either property read throws, the state becomes Failed and the
            // exception message is shown.
            _manager = new UpdateManager(_feedUrl);
            if (!_manager.IsInstalled)
            {
                _state = AppUpdateState.NotInstalled;
                _statusText = _localization.GetString("About.Update.NotInstalled");
            }
            else if (_manager.UpdatePendingRestart is not null)
            {
                _state = AppUpdateState.ReadyToRestart;
                _statusText = _localization.GetString("About.Update.ReadyToRestart");
            }
            else
            {
                _state = AppUpdateState.ReadyToCheck;
                _statusText = _localization.GetString("About.Update.ReadyToCheck");
            }
        }
        catch (Exception ex)
        {
            _state = AppUpdateState.Failed;
            _statusText = string.Format(_localization.GetString("About.Update.Failed"), ex.Message);
        }

        // Reached on every path but the early return, which subscribes on its own.
        _localization.CultureChanged += OnCultureChanged;
    }

    public string FeedUrl => _feedUrl;
    public string CurrentVersion => _manager?.CurrentVersion?.ToFullString() ?? "";
    public bool IsConfigured => !string.IsNullOrWhiteSpace(_feedUrl) && _manager is not null;
    /// <summary>
    /// Stays true through downloading and waiting for restart, so the badge keeps showing until the
    /// app restarts.
    /// </summary>
    public bool HasUpdate => State is AppUpdateState.UpdateAvailable or AppUpdateState.Downloading or AppUpdateState.ReadyToRestart;
    public bool IsBusy => State is AppUpdateState.Checking or AppUpdateState.Downloading;
    /// <summary>
    /// Failed still allows a retry while a manager exists; NotInstalled blocks it.
    /// </summary>
    public bool CanRunPrimaryAction => IsConfigured && !IsBusy && State != AppUpdateState.NotInstalled;
    public string BadgeText => HasUpdate ? _localization.GetString("About.Update.Badge") : "";

    public string TargetVersion => _availableUpdate?.TargetFullRelease.Version?.ToString() ?? "";

    public event Action<UpdateInfo>? UpdateAvailable;

    /// <summary>
    /// Returns true only when an update was found; the guard returns false without touching the
    /// state.
    /// </summary>
    public async Task<bool> CheckForUpdatesAsync(bool notifyAvailable = false, CancellationToken cancellationToken = default)
    {
        if (_manager is null || !CanRunPrimaryAction)
            return false;

        await SetStateAsync(AppUpdateState.Checking, _localization.GetString("About.Update.Checking"));

        try
        {
            var update = await _manager.CheckForUpdatesAsync();
            // The token is not passed to the manager; it is checked only after the check
            // completes, so a cancel discards a found update and returns to ReadyToCheck.
            cancellationToken.ThrowIfCancellationRequested();

            if (update is null)
            {
                _availableUpdate = null;
                await SetStateAsync(AppUpdateState.UpToDate, _localization.GetString("About.Update.UpToDate"));
                // TargetVersion is computed, so its change has to be raised explicitly.
                await RunOnUiThreadAsync(() => OnPropertyChanged(nameof(TargetVersion)));
                return false;
            }

            _availableUpdate = update;
            await SetStateAsync(AppUpdateState.UpdateAvailable, string.Format(_localization.GetString("About.Update.Available"), TargetVersion));
            await RunOnUiThreadAsync(() => OnPropertyChanged(nameof(TargetVersion)));

            if (notifyAvailable)
                UpdateAvailable?.Invoke(update);

            return true;
        }
        catch (OperationCanceledException)
        {
            await SetStateAsync(AppUpdateState.ReadyToCheck, _localization.GetString("About.Update.ReadyToCheck"));
            return false;
        }
        catch (Exception ex)
        {
            await SetStateAsync(AppUpdateState.Failed, string.Format(_localization.GetString("About.Update.Failed"), ex.Message));
            return false;
        }
    }

    public async Task<bool> DownloadUpdateAsync(CancellationToken cancellationToken = default)
    {
        // Needs a prior successful check, because an up-to-date result clears _availableUpdate.
        if (_manager is null || _availableUpdate is null || IsBusy)
            return false;

        await RunOnUiThreadAsync(() =>
        {
            DownloadProgress = 0;
            IsFinalizing = false;
        });
        // DownloadProgress was just reset, so the status shows 0 percent.
        await SetStateAsync(AppUpdateState.Downloading, string.Format(_localization.GetString("About.Update.Downloading"), DownloadProgress));

        // Decided before the download so every progress report is scaled the same way.
        _isDeltaDownload = WillUseDeltaUpdate(_availableUpdate);
        _lastRawProgress = 0;
        _lastProgressChangeUtc = DateTime.UtcNow;
        // The timer is created on the UI thread, the same thread that runs the posted progress
        // updates and the ticks, so they share fields without locking.
        await RunOnUiThreadAsync(StartStallWatch);

        try
        {
            await _manager.DownloadUpdatesAsync(_availableUpdate, progress =>
            {
                // The callback can arrive off the UI thread; posting moves every field and
                // property write onto it.
                Dispatcher.UIThread.Post(() =>
                {
                    // Repeated values are ignored so that only real progress
                    // resets the stall watch.
                    if (progress == _lastRawProgress)
                        return;

                    _lastRawProgress = progress;
                    _lastProgressChangeUtc = DateTime.UtcNow;
                    IsFinalizing = false;
                    DownloadProgress = ScaleDisplayProgress(progress);
                    StatusText = string.Format(_localization.GetString("About.Update.Downloading"), DownloadProgress);
                });
            }, cancellationToken);
            // Stopped before leaving Downloading; a late tick would bail out on the state check
            // anyway.
            await RunOnUiThreadAsync(StopStallWatch);

            await SetStateAsync(AppUpdateState.ReadyToRestart, _localization.GetString("About.Update.ReadyToRestart"));
            return true;
        }
        catch (OperationCanceledException)
        {
            await RunOnUiThreadAsync(StopStallWatch);
            // Cancelling keeps _availableUpdate, so the download can be started again from
            // UpdateAvailable.
            await SetStateAsync(AppUpdateState.UpdateAvailable, string.Format(_localization.GetString("About.Update.Available"), TargetVersion));
            return false;
        }
        catch (Exception ex)
        {
            await RunOnUiThreadAsync(StopStallWatch);
            await SetStateAsync(AppUpdateState.Failed, string.Format(_localization.GetString("About.Update.Failed"), ex.Message));
            return false;
        }
    }

    /// <summary>
    /// Predicts whether the update will be downloaded as deltas: that needs a base
    /// release, between one and ten deltas, and deltas that together are no larger
    /// than the full package.
    /// </summary>
    private static bool WillUseDeltaUpdate(UpdateInfo update)
    {
        // Without a base release file the deltas have nothing to apply to.
        if (string.IsNullOrEmpty(update.BaseRelease?.FileName))
            return false;

        var deltas = update.DeltasToTarget;
        if (deltas.Length == 0 || deltas.Length > 10)
            return false;

        // For example, deltas of 3 MB and 4 MB against a 10 MB full package give 7 MB, so deltas
        // are used; 12 MB in total would not be.
        var totalDeltaSize = deltas.Sum(x => x.Size);
        return totalDeltaSize <= update.TargetFullRelease.Size;
    }

    /// <summary>
    /// Maps raw 0-100 progress onto the bar. A complete download is shown as is;
    /// a delta download reaches a full bar at <see cref="DeltaDownloadRawMax"/>.
    /// </summary>
    private int ScaleDisplayProgress(int rawProgress)
    {
        if (!_isDeltaDownload)
            return rawProgress;

        // Raw 35 gives 35 * 100 / 70 = 50; raw 70 gives 100; raw 90 gives 128.6, capped at 100;
        // raw 1 gives 1.43, rounded to 1.
        return Math.Min(100, (int)Math.Round(rawProgress * 100.0 / DeltaDownloadRawMax, MidpointRounding.AwayFromZero));
    }

    private void StartStallWatch()
    {
        // Stops any earlier timer first so two never tick at once.
        StopStallWatch();
        // Polling every 300 ms means finalizing shows between 900 and about 1200 ms after the last
        // change.
        _stallTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(300) };
        _stallTimer.Tick += OnStallTimerTick;
        _stallTimer.Start();
    }

    private void StopStallWatch()
    {
        if (_stallTimer is null)
            return;

        _stallTimer.Tick -= OnStallTimerTick;
        _stallTimer.Stop();
        _stallTimer = null;
    }

    private void OnStallTimerTick(object? sender, EventArgs e)
    {
        // Acts only during a download, and only once until new progress clears IsFinalizing.
        if (State != AppUpdateState.Downloading || IsFinalizing)
            return;

        if (DateTime.UtcNow - _lastProgressChangeUtc < StallThreshold)
            return;

        // DownloadProgress is left unchanged, so the bar keeps its last value.
        IsFinalizing = true;
        StatusText = _localization.GetString("About.Update.Finalizing");
    }

    public void ApplyUpdatesAndRestart()
    {
        if (_manager is null)
            return;

        // An update already staged for restart wins over the one just downloaded.
        _manager.ApplyUpdatesAndRestart(_manager.UpdatePendingRestart ?? _availableUpdate?.TargetFullRelease);
    }

    /// <summary>
    /// Must run on the UI thread; HasUpdate and BadgeText depend on State but are computed, so they
    /// are raised here.
    /// </summary>
    private void SetState(AppUpdateState state, string statusText)
    {
        State = state;
        StatusText = statusText;
        OnPropertyChanged(nameof(HasUpdate));
        OnPropertyChanged(nameof(BadgeText));
    }

    private Task SetStateAsync(AppUpdateState state, string statusText)
        => RunOnUiThreadAsync(() => SetState(state, statusText));

    /// <summary>
    /// Runs the action inline when already on the UI thread; otherwise it is queued and the
    /// returned task completes after it runs.
    /// </summary>
    private static Task RunOnUiThreadAsync(Action action)
    {
        if (Dispatcher.UIThread.CheckAccess())
        {
            action();
            return Task.CompletedTask;
        }

        return Dispatcher.UIThread.InvokeAsync(action).GetTask();
    }

    private void OnCultureChanged(object? sender, EventArgs e)
    {
        // Re-read the localized text for the current state; any other state keeps
        // its current text.
        StatusText = State switch
        {
            AppUpdateState.NotConfigured => _localization.GetString("About.Update.NotConfigured"),
            AppUpdateState.NotInstalled => _localization.GetString("About.Update.NotInstalled"),
            AppUpdateState.ReadyToCheck => _localization.GetString("About.Update.ReadyToCheck"),
            AppUpdateState.Checking => _localization.GetString("About.Update.Checking"),
            AppUpdateState.UpToDate => _localization.GetString("About.Update.UpToDate"),
            AppUpdateState.UpdateAvailable => string.Format(_localization.GetString("About.Update.Available"), TargetVersion),
            // While finalizing is showing, re-read that text rather than the percentage.
            AppUpdateState.Downloading => IsFinalizing
                ? _localization.GetString("About.Update.Finalizing")
                : string.Format(_localization.GetString("About.Update.Downloading"), DownloadProgress),
            AppUpdateState.ReadyToRestart => _localization.GetString("About.Update.ReadyToRestart"),
            _ => StatusText,
        };
        // The badge text is localized, so it is re-raised even though HasUpdate has not changed.
        OnPropertyChanged(nameof(BadgeText));
    }
}
