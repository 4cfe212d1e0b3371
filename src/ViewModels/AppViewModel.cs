/*
 * View models for the creator's game picker and project list rows. GameOption pairs a fixed name,
 * icon and all-games flag with a display name that can change. ProjectRowViewModel wraps a Project
 * and turns its ID, status, tier level, dates and download count into display text and flags. If
 * no logo bitmap is available at construction, it starts loading the logo in the background.
 * UpdateProject swaps in a new Project and raises change notifications for every derived property,
 * so bindings refresh.
 */
using System;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Shared.Models;

namespace CalveTro.Creator.ViewModels;

public partial class GameOption : ObservableObject
{
    /// <summary>
    /// Only the display name raises change notifications; the other members are set once in the
    /// constructor.
    /// </summary>
    [ObservableProperty]
    private string _displayName;

    public GameOption(string name, string displayName, Bitmap iconSource, bool isAllGames)
    {
        Name = name;
        IconSource = iconSource;
        IsAllGames = isAllGames;
        // The backing field is assigned directly, so no change event fires during construction.
        _displayName = displayName;
    }

    public string Name { get; }
    public Bitmap IconSource { get; }
    public bool IsAllGames { get; }
}

public partial class ProjectRowViewModel : ObservableObject
{
    /// <summary>
    /// IDs at or above this value count as both featured and reviewed, because both properties use
    /// the same test.
    /// </summary>
    private const long FeaturedProjectIdThreshold = 200_000_000L;
    private Project _project;
    private readonly Action<Project>? _editProject;

    [ObservableProperty]
    private Bitmap? _logoSource;

    [ObservableProperty]
    private bool _isLogoLoadFailed;

    [ObservableProperty]
    private bool _isLogoLoading;

    public string Name => _project.Name;
    public long ProjectId => _project.ProjectId;
    public bool IsFeaturedProject => _project.ProjectId >= FeaturedProjectIdThreshold;
    public bool IsReviewedProject => _project.ProjectId >= FeaturedProjectIdThreshold;
    /// <summary>
    /// For example, ID 250_000_000 with status 2 gives "Pending", while ID 5 gives "CurseForge"
    /// whatever its status.
    /// </summary>
    public string ReviewStatusText => IsReviewedProject
        ? _project.Status switch
        {
            1 => "Approved",
            2 => "Pending",
            3 => "Rejected",
            _ => "Unknown"
        }
        : "CurseForge";
    public bool ShowReviewStatusDot => IsReviewedProject;
    public bool IsReviewApproved => IsReviewedProject && _project.Status == 1;
    public bool IsReviewPending => IsReviewedProject && _project.Status == 2;
    public bool IsReviewRejected => IsReviewedProject && _project.Status == 3;
    /// <summary>
    /// A null status, or any value outside 1 to 3, lands here, so exactly one of the four review
    /// flags is true for a reviewed project.
    /// </summary>
    public bool IsReviewUnknown => IsReviewedProject && _project.Status is null or not (1 or 2 or 3);
    /// <summary>
    /// A null level fails the pattern, so no badge is shown.
    /// </summary>
    public bool HasRequiredTier => _project.RequiredTierLevel is >= 1 and <= 3;
    public string RequiredTierLevelText => $"Lv{_project.RequiredTierLevel}";
    public Avalonia.Media.IBrush RequiredTierBadgeBrush => SubscriptionTierSelectionOption.GetBadgeBrush(_project.RequiredTierLevel ?? 0);
    public string Game => _project.Game;
    public DateTime DateCreated => _project.DateCreated;
    public DateTime LastUpdated => _project.LastUpdated;
    public long Downloads => _project.Downloads;
    public string FormattedDateCreated => DateCreated.ToString("yyyy/M/d HH:mm");
    public string FormattedLastUpdated => LastUpdated.ToString("yyyy/M/d HH:mm");
    public string FormattedDownloads => FormatDownloads(Downloads);

    public IRelayCommand OpenCommand { get; }

    public ProjectRowViewModel(Project project, Action<Project>? editProject = null)
    {
        _project = project;
        _editProject = editProject;
        // The backing field is set so the constructor raises no notification.
        _logoSource = ProjectListPageViewModel.GetLogoSource(project.LogoUrl, project.LogoBitmap);
        OpenCommand = new RelayCommand(() => _editProject?.Invoke(_project));

        // The background load starts only when no bitmap was resolved and a URL exists to fetch
        // from.
        if (LogoSource is null && project.LogoUrl is not null)
            _ = LoadLogoAsync();
    }

    /// <summary>
    /// A failed-load flag clears the logo, and a supplied bitmap replaces it. Otherwise the current
    /// logo state is kept and no new load starts.
    /// </summary>
    public void UpdateProject(Project project, bool isLogoLoadFailed)
    {
        _project = project;
        if (isLogoLoadFailed)
        {
            LogoSource = null;
            IsLogoLoading = false;
            IsLogoLoadFailed = true;
        }
        else if (project.LogoBitmap is not null)
        {
            LogoSource = project.LogoBitmap;
            IsLogoLoading = false;
            IsLogoLoadFailed = false;
        }
        OnPropertyChanged(nameof(Name));
        OnPropertyChanged(nameof(ProjectId));
        OnPropertyChanged(nameof(IsFeaturedProject));
        OnPropertyChanged(nameof(IsReviewedProject));
        OnPropertyChanged(nameof(ReviewStatusText));
        OnPropertyChanged(nameof(ShowReviewStatusDot));
        OnPropertyChanged(nameof(IsReviewApproved));
        OnPropertyChanged(nameof(IsReviewPending));
        OnPropertyChanged(nameof(IsReviewRejected));
        OnPropertyChanged(nameof(IsReviewUnknown));
        OnPropertyChanged(nameof(HasRequiredTier));
        OnPropertyChanged(nameof(RequiredTierLevelText));
        OnPropertyChanged(nameof(RequiredTierBadgeBrush));
        OnPropertyChanged(nameof(Game));
        OnPropertyChanged(nameof(DateCreated));
        OnPropertyChanged(nameof(LastUpdated));
        OnPropertyChanged(nameof(Downloads));
        OnPropertyChanged(nameof(FormattedDateCreated));
        OnPropertyChanged(nameof(FormattedLastUpdated));
        OnPropertyChanged(nameof(FormattedDownloads));
    }

    /// <summary>
    /// The bitmap is stored on whichever project is current when the await finishes. That makes it
    /// the project's LogoBitmap for later use.
    /// </summary>
    private async Task LoadLogoAsync()
    {
        IsLogoLoading = true;
        IsLogoLoadFailed = false;

        var bitmap = await ProjectListPageViewModel.LoadRemoteBitmapAsync(_project.LogoUrl!);
        IsLogoLoading = false;

        // A null result from the loader is treated as a failed load.
        if (bitmap is null)
        {
            IsLogoLoadFailed = true;
            return;
        }

        _project.LogoBitmap = bitmap;
        LogoSource = bitmap;
        IsLogoLoadFailed = false;
    }

    /// <summary>
    /// The "0.#" format keeps at most one decimal, so 1_234_567 gives "1.2M", 1_000 gives "1K", and
    /// 999 stays "999".
    /// </summary>
    private static string FormatDownloads(long downloads)
    {
        if (downloads >= 1_000_000)
            return $"{downloads / 1_000_000.0:0.#}M";
        if (downloads >= 1_000)
            return $"{downloads / 1_000.0:0.#}K";
        return downloads.ToString();
    }
}
