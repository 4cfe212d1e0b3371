/*
 * Holds the display state of one step in a release submission timeline. Status drives HasError and
 * the timeline item type, and the generated properties notify bindings when either changes.
 * StartTick shows a live elapsed time, and StopTick ends it by either freezing or clearing the
 * text.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Avalonia.Threading;
using Ursa.Controls;

namespace CalveTro.Creator.ViewModels;

public partial class ReleaseSubmitStepViewModel : ObservableObject
{
    [ObservableProperty] private string _title;
    /// <summary>
    /// Changing Status also raises notifications for TimelineType and HasError, since both are
    /// computed from it.
    /// </summary>
    [ObservableProperty] [NotifyPropertyChangedFor(nameof(TimelineType))]
    [NotifyPropertyChangedFor(nameof(HasError))]
    private ReleaseSubmitStepStatus _status;
    [ObservableProperty] private bool _isActive;
    [ObservableProperty] [NotifyPropertyChangedFor(nameof(HasError))]
    private string? _errorMessage;
    [ObservableProperty] private string? _elapsedTimeText;
    [ObservableProperty] private string? _detailText;
    [ObservableProperty] private IRelayCommand? _retryCommand;
    public string Key { get; }

    public bool IsRetryable { get; }

    public ReleaseSubmitStepViewModel(string key, string title, bool isRetryable)
    {
        Key = key;
        _title = title;
        IsRetryable = isRetryable;
    }

    private System.DateTimeOffset _stepStartTime;
    private DispatcherTimer? _ticker;

    internal void StartTick(System.DateTimeOffset submitStart)
    {
        // Elapsed time is measured from the instant the caller supplies and shown with two
        // decimals, so 1.5 seconds reads "1.50s".
        _stepStartTime = submitStart;
        ElapsedTimeText = $"{(System.DateTimeOffset.UtcNow - _stepStartTime).TotalSeconds:F2}s";
        // Fires about every 66 ms, roughly 15 updates a second, at background priority so
        // refreshing the text yields to other UI work.
        _ticker = new DispatcherTimer(System.TimeSpan.FromMilliseconds(66), DispatcherPriority.Background, (_, _) =>
            ElapsedTimeText = $"{(System.DateTimeOffset.UtcNow - _stepStartTime).TotalSeconds:F2}s");
        _ticker.Start();
    }

    internal void StopTick(bool clearText = false)
    {
        _ticker?.Stop();
        _ticker = null;
        // Clearing hides the time; otherwise a final reading is taken so the text holds the moment
        // the step stopped.
        if (clearText) ElapsedTimeText = null;
        else ElapsedTimeText = $"{(System.DateTimeOffset.UtcNow - _stepStartTime).TotalSeconds:F2}s";
    }

    public bool HasError => Status == ReleaseSubmitStepStatus.Failed;

    /// <summary>
    /// Any status not matched by the arms above maps to Default.
    /// </summary>
    public TimelineItemType TimelineType => Status switch
    {
        ReleaseSubmitStepStatus.Running => TimelineItemType.Ongoing,
        ReleaseSubmitStepStatus.Completed => TimelineItemType.Success,
        ReleaseSubmitStepStatus.Failed => TimelineItemType.Error,
        ReleaseSubmitStepStatus.Skipped => TimelineItemType.Warning,
        _ => TimelineItemType.Default
    };
}
