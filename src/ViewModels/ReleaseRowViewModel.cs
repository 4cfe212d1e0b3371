/*
 * Adapts a Release for a list row, with formatted text for its type, date, game versions and
 * download count, plus edit, delete and download commands that pass the release to the owner's
 * callbacks. The shared canModify predicate gates editing and deletion and is called afresh on
 * each use.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Shared.Models;

namespace CalveTro.Creator.ViewModels;

public class ReleaseRowViewModel
{
    private readonly Func<bool> _canModify;

    public ReleaseRowViewModel(
        Release release,
        Action<Release> edit,
        Action<Release> delete,
        Func<Release, Task> download,
        Func<bool> canModify)
    {
        _canModify = canModify;
        Release = release;
        EditCommand = new RelayCommand(() =>
        {
            // Edit has no CanExecute predicate, so the command stays enabled and the permission is
            // checked only when it runs.
            if (_canModify())
            {
                edit(release);
            }
        });
        DeleteCommand = new RelayCommand(() => delete(release), _canModify);
        // Download is enabled only when the release has an upload path, and concurrent executions
        // are allowed, so several downloads can run at once.
        DownloadCommand = new AsyncRelayCommand(
            () => download(release),
            () => !string.IsNullOrWhiteSpace(release.UploadPath),
            AsyncRelayCommandOptions.AllowConcurrentExecutions);
    }

    public Release Release { get; }

    public string VersionName => Release.VersionName;

    public string Type => Release.Type.ToString();

    /// <summary>
    /// First letter of the enum name, so Beta gives "B".
    /// </summary>
    public string TypeBadge => Release.Type.ToString()[..1];

    public bool IsRelease => Release.Type == ReleaseType.Release;

    public bool IsBeta => Release.Type == ReleaseType.Beta;

    public bool IsAlpha => Release.Type == ReleaseType.Alpha;

    /// <summary>
    /// An unset (default) timestamp shows as "-".
    /// </summary>
    public string FormattedUpdated => Release.Updated == default
        ? "-"
        : Release.Updated.ToString("yyyy/M/d HH:mm");

    public string GameVersions => Release.GameVersions.Count == 0 ? "-" : string.Join(", ", Release.GameVersions);

    public IReadOnlyList<string> GameVersionTags => Release.GameVersions.Count == 0
        ? ["-"]
        : Release.GameVersions;

    public string FormattedDownloads => FormatDownloads(Release.Downloads);

    public bool CanModifyRelease => _canModify();

    public IRelayCommand EditCommand { get; }

    public IRelayCommand DeleteCommand { get; }

    public IAsyncRelayCommand DownloadCommand { get; }

    private static string FormatDownloads(long downloads)
    {
        // Scales to one optional decimal: 2_340_000 gives "2.3M", 1_500 gives "1.5K", and 999
        // stays "999".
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
}
