/*
 * Submit turns the form into a plan: an ordered list of steps, each paired with its work, which
 * SubmitSteps shows. RunStepsAsync runs the plan in order and stops at the first failure. Create
 * steps hand data on through fields: reserved file id, staging folder, TOC lines, archive path,
 * MD5, size and upload path, each step reading what earlier ones wrote. CleanupFailedReleaseAsync
 * hands back a reserved file id after a failure with no retry, or when the form is cancelled
 * outside a submit. Repository folders are saved per project through ReleaseRepositoryStore.
 */
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Security.Cryptography;
using Avalonia.Collections;
using Avalonia.Controls.Notifications;
using CalveTro.Creator.Services;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace CalveTro.Creator.ViewModels;

/// <summary>
/// RunStepsAsync moves a step from Running to either Completed or Failed; the cleanup step follows
/// the same path.
/// </summary>
public enum ReleaseSubmitStepStatus
{
    Pending,
    Running,
    Completed,
    Failed,
    Skipped,
}

/// <summary>
/// Pairs a release type with its localized label; the list is rebuilt on each Start, so labels
/// follow the current language.
/// </summary>
public sealed record ReleaseTypeOption(ReleaseType Type, string Label);

/// <summary>
/// The release form: builds a package from a local add-on folder and uploads it as a new release,
/// or edits an existing release's details. Each submit runs as a list of timed steps; a failed
/// retryable step can be retried, and the run resumes from it.
/// </summary>
public partial class ReleaseFormPageViewModel : ViewModelBase
{
    /// <summary>
    /// Written into the TOC as "## X-CalveTro-ProjectId: &lt;id&gt;" by
    /// WriteProjectIdentifierAsync.
    /// </summary>
    private const string ProjectIdTocField = "X-CalveTro-ProjectId";

    private readonly LocalizationService _localization = LocalizationService.Instance;
    /// <summary>
    /// The indices here are what RunStepsAsync walks and what a retry resumes from. In a
    /// save-to-disk run, two entries share the archive step, and the cleanup step appears only in
    /// SubmitSteps.
    /// </summary>
    private readonly List<(ReleaseSubmitStepViewModel Step, Func<Task> Run)> _plan = [];
    private Project? _project;
    private Release? _editingRelease;
    /// <summary>
    /// Kept so that the edited release's versions can be selected once the options have loaded.
    /// </summary>
    private IReadOnlyList<string> _pendingGameVersionNames = [];
    private Task? _gameVersionsTask;
    private bool _gameVersionsLoaded;
    /// <summary>
    /// One start time for the whole run, passed to every step's tick, including retried steps and
    /// the cleanup step.
    /// </summary>
    private DateTimeOffset _submitStart;
    /// <summary>
    /// Zero means no id is held; any other value is a file id the server has issued that must
    /// either become a release or be given back.
    /// </summary>
    private long _reservedFileId;
    private string? _stagingDir;
    private string? _archivePath;
    private string _md5 = "";
    private long _size;
    private string _uploadPath = "";
    /// <summary>
    /// The TOC in memory: steps edit it, and GenerateTocFilesAsync writes it to disk once.
    /// </summary>
    private List<string> _tocLines = [];
    private string _tocPath = "";
    private Release? _submittedRelease;
    /// <summary>
    /// When set, Cancel closes the form as finished instead of cleaning up.
    /// </summary>
    private bool _submitSucceeded;

    public ReleaseFormPageViewModel()
    {
        ReleaseTypeOptions = BuildReleaseTypeOptions();
        // CanSubmit needs at least one version, so every change to the selection re-checks it.
        SelectedGameVersions.CollectionChanged += (_, _) => SubmitCommand.NotifyCanExecuteChanged();
        RepositoryOptions.CollectionChanged += (_, _) => OnPropertyChanged(nameof(HasRepositoryOptions));
        SubmitSteps.CollectionChanged += (_, _) => OnPropertyChanged(nameof(HasSubmitSteps));
    }

    public Action? OnCancel { get; set; }
    public Action? OnSubmitted { get; set; }
    public Action<Release>? OnReleaseSubmitted { get; set; }
    public Action<bool>? OnReleaseCleanupChanged { get; set; }
    public Action<string, string, NotificationType>? ShowNotification { get; set; }
    public string CurrentUserName { get; set; } = "";
    public string? CurrentToken { get; set; }

    /// <summary>Set by the view: a folder picker, a save-file picker and the clipboard.</summary>
    public Func<Task<string?>>? PickRepositoryFolderFunc { get; set; }
    public Func<string, Task<string?>>? PickPackageSavePathFunc { get; set; }
    public Func<string, Task>? CopyTextFunc { get; set; }

    [ObservableProperty]
    private bool _isEditMode;

    [ObservableProperty]
    private long _fileId;

    public ObservableCollection<ReleaseRepositoryOptionViewModel> RepositoryOptions { get; } = [];
    public bool HasRepositoryOptions => RepositoryOptions.Count > 0;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SubmitCommand))]
    private ReleaseRepositoryOptionViewModel? _selectedRepository;

    [ObservableProperty]
    private bool _uploadPackage = true;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SubmitCommand))]
    private string _versionName = "";

    public ObservableCollection<GameVersionOption> GameVersionOptions { get; } = [];
    public AvaloniaList<object> SelectedGameVersions { get; } = [];

    [ObservableProperty]
    private IReadOnlyList<ReleaseTypeOption> _releaseTypeOptions;

    [ObservableProperty]
    private ReleaseTypeOption? _selectedReleaseType;

    [ObservableProperty]
    private string _changelog = "";

    public ObservableCollection<ReleaseSubmitStepViewModel> SubmitSteps { get; } = [];
    public bool HasSubmitSteps => SubmitSteps.Count > 0;

    [ObservableProperty]
    private string? _submitStatusText;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(SubmitCommand))]
    private bool _isSubmitting;

    public void StartCreate(Project project) => Start(project, null);

    public void StartEdit(Project project, Release release) => Start(project, release);

    /// <summary>
    /// Resets every per-run field; the steps are cleared first, so ticks left from an earlier run
    /// stop.
    /// </summary>
    private void Start(Project project, Release? release)
    {
        _project = project;
        _editingRelease = release;
        _reservedFileId = 0;
        _submitSucceeded = false;
        _submittedRelease = null;
        ClearSteps();
        SubmitStatusText = null;
        IsEditMode = release is not null;
        FileId = release?.FileId ?? 0;
        UploadPackage = true;
        VersionName = release?.VersionName ?? "";
        Changelog = release?.Changelog ?? "";
        ReleaseTypeOptions = BuildReleaseTypeOptions();
        // Uses the edited release's type, or Release for a new one, and falls back to the first
        // option.
        SelectedReleaseType = ReleaseTypeOptions.FirstOrDefault(o => o.Type == (release?.Type ?? ReleaseType.Release)) ?? ReleaseTypeOptions[0];
        _pendingGameVersionNames = release?.GameVersions.ToList() ?? [];
        // If the options have not loaded yet, the selection stays empty until
        // LoadGameVersionsAsync applies it.
        ApplyPendingGameVersions();
        LoadRepositoryOptions(project);
        SubmitCommand.NotifyCanExecuteChanged();
    }

    private IReadOnlyList<ReleaseTypeOption> BuildReleaseTypeOptions() =>
    [
        new(ReleaseType.Release, _localization.GetString("ReleaseForm.Type.Release")),
        new(ReleaseType.Beta, _localization.GetString("ReleaseForm.Type.Beta")),
        new(ReleaseType.Alpha, _localization.GetString("ReleaseForm.Type.Alpha")),
    ];

    // ---- game versions ----

    public Task EnsureGameVersionsLoadedAsync(string? token)
    {
        if (_gameVersionsLoaded)
        {
            // Options already exist, so only the new form's selection needs applying.
            ApplyPendingGameVersions();
            return Task.CompletedTask;
        }
        // Concurrent callers share one load; the field is cleared in finally, so a failed load
        // runs again on the next call.
        return _gameVersionsTask ??= LoadGameVersionsAsync(token);
    }

    private async Task LoadGameVersionsAsync(string? token)
    {
        try
        {
            // A missing token is thrown so that it reaches the same failure notification as a
            // server error.
            if (string.IsNullOrWhiteSpace(token))
                throw new InvalidOperationException(_localization.GetString("ProjectList.Notification.SignInRequired"));
            var groups = await ApiService.GetGameVersionsAsync(token);
            GameVersionOptions.Clear();
            foreach (var group in groups)
            {
                // Each group adds a header entry followed by its versions;
                // ApplyPendingGameVersions skips entries that are not selectable.
                GameVersionOptions.Add(GameVersionOption.Header(group.Name));
                foreach (var version in group.Versions)
                    GameVersionOptions.Add(GameVersionOption.Version(version, group.Server));
            }
            // Set only after a successful load.
            _gameVersionsLoaded = true;
            ApplyPendingGameVersions();
        }
        catch (Exception ex)
        {
            ShowNotification?.Invoke(_localization.GetString("ReleaseForm.Notification.GameVersionsTitle"),
                string.Format(_localization.GetString("ReleaseForm.Notification.GameVersionsFailed"), ex.Message),
                NotificationType.Error);
        }
        finally
        {
            _gameVersionsTask = null;
        }
    }

    /// <summary>Selects the edited release's versions once the options exist.</summary>
    private void ApplyPendingGameVersions()
    {
        SelectedGameVersions.Clear();
        // Matches by Name; saved names missing from the options are dropped without notice.
        SelectedGameVersions.AddRange(GameVersionOptions.Where(o => o.IsSelectable && _pendingGameVersionNames.Contains(o.Name)));
    }

    // ---- repository folders ----

    private void LoadRepositoryOptions(Project project)
    {
        var (entries, selectedId) = ReleaseRepositoryStore.GetRepositoryFolders(project);
        RepositoryOptions.Clear();
        foreach (var entry in entries)
            RepositoryOptions.Add(CreateOption(entry));
        // If the saved id matches no entry, nothing is selected, and a create cannot be submitted
        // until a folder is picked.
        var selected = RepositoryOptions.FirstOrDefault(o => o.Id == selectedId);
        selected?.SetSelected(true);
        SelectedRepository = selected;
    }

    /// <summary>
    /// Wires the option's callbacks to select, save on change, and delete.
    /// </summary>
    private ReleaseRepositoryOptionViewModel CreateOption(ReleaseRepositoryEntry entry) =>
        new(entry, SelectRepository, _ => SaveRepositoryOptions(), DeleteRepository);

    private void SelectRepository(ReleaseRepositoryOptionViewModel option)
    {
        // Single selection is kept by hand: every other option is deselected.
        foreach (var other in RepositoryOptions.Where(o => o != option))
            other.SetSelected(false);
        SelectedRepository = option;
        SaveRepositoryOptions();
    }

    private void DeleteRepository(ReleaseRepositoryOptionViewModel option)
    {
        // Deleting the selected folder moves the selection to the first one left, or to none.
        RepositoryOptions.Remove(option);
        if (SelectedRepository == option)
        {
            SelectedRepository = RepositoryOptions.FirstOrDefault();
            SelectedRepository?.SetSelected(true);
        }
        SaveRepositoryOptions();
    }

    private void SaveRepositoryOptions()
    {
        if (_project is not null)
            ReleaseRepositoryStore.SaveRepositoryFolders(_project, RepositoryOptions.Select(o => o.ToEntry()), SelectedRepository?.Id);
    }

    [RelayCommand]
    private async Task AddRepositoryFolder()
    {
        var path = PickRepositoryFolderFunc is null ? null : await PickRepositoryFolderFunc();
        if (string.IsNullOrWhiteSpace(path))
            return;
        // The trailing separator is trimmed, so "C:\AddOns\MyAddon\" gives "MyAddon"; a root such
        // as "C:\" gives an empty name, and the full path is used instead.
        var name = Path.GetFileName(Path.TrimEndingDirectorySeparator(path));
        var option = CreateOption(new ReleaseRepositoryEntry { Id = Guid.NewGuid().ToString("N"), Name = string.IsNullOrEmpty(name) ? path : name, Path = path });
        RepositoryOptions.Add(option);
        option.IsSelected = true;
    }

    // ---- submit ----

    private bool CanSubmit() => _project is not null && !IsSubmitting && !string.IsNullOrWhiteSpace(VersionName)
        && SelectedGameVersions.Count > 0 && (IsEditMode || SelectedRepository is not null);

    [RelayCommand(CanExecute = nameof(CanSubmit))]
    private async Task Submit()
    {
        ClearSteps();
        SubmitStatusText = null;
        _submitSucceeded = false;
        // Every step's tick measures from this single start time.
        _submitStart = DateTimeOffset.UtcNow;
        if (IsEditMode)
        {
            // An edit is a single step, and it can be retried.
            AddStep("UpdatingRelease", true, UpdateReleaseAsync);
        }
        else
        {
            string? savePath = null;
            if (!UploadPackage)
            {
                // Suggests "<folder>-<version>.zip"; cancelling the picker shows a notice and runs
                // nothing.
                savePath = PickPackageSavePathFunc is null ? null : await PickPackageSavePathFunc($"{SelectedRepository!.Name}-{VersionName.Trim()}.zip");
                if (string.IsNullOrWhiteSpace(savePath))
                {
                    ShowNotification?.Invoke(_localization.GetString("ReleaseForm.Notification.CancelledTitle"),
                        _localization.GetString("ReleaseForm.Notification.CancelledMessage"), NotificationType.Information);
                    return;
                }
            }
            // The id is reserved first, so that a later failure has something to give back.
            if (UploadPackage)
                AddStep("GettingFileId", true, ReserveFileIdAsync);
            // Local steps offer no retry: a failure ends the run and gives back any reserved id.
            AddStep("PreparingFiles", false, PrepareFilesAsync);
            AddStep("OrganizingFolders", false, OrganizeFoldersAsync);
            AddStep("WritingProjectIdentifier", false, WriteProjectIdentifierAsync);
            AddStep("GeneratingTocFiles", false, GenerateTocFilesAsync);
            AddStep("CreatingArchive", false, CreateArchiveAsync);
            if (UploadPackage)
            {
                // Network steps can be retried from the step that failed.
                AddStep("UploadingPackage", true, UploadPackageAsync);
                AddStep("CreatingRelease", true, CreateReleaseAsync);
                AddStep("VerifyingRelease", true, VerifyReleaseAsync);
            }
            else
            {
                // Saving the zip where the user chose finishes the archive step.
                _plan.Add((SubmitSteps[^1], () => SavePackageAsync(savePath!)));
            }
        }
        await RunStepsAsync(0);
    }

    private void AddStep(string key, bool retryable, Func<Task> run)
    {
        // Builds the label key as "ReleaseForm.Step." plus the key; the key is also how later
        // steps find their own entry.
        var step = new ReleaseSubmitStepViewModel(key, _localization.GetString("ReleaseForm.Step." + key), retryable);
        _plan.Add((step, run));
        SubmitSteps.Add(step);
    }

    private async Task RunStepsAsync(int from)
    {
        // Disables Submit through CanSubmit for as long as the plan runs, retries included.
        IsSubmitting = true;
        try
        {
            for (var index = from; index < _plan.Count; index++)
            {
                var (step, run) = _plan[index];
                // Clears any tick text and error left by an earlier failed attempt at this step
                // before it is retried.
                step.StopTick(clearText: true);
                step.ErrorMessage = null;
                step.RetryCommand = null;
                step.Status = ReleaseSubmitStepStatus.Running;
                step.IsActive = true;
                step.StartTick(_submitStart);
                try
                {
                    await run();
                }
                catch (Exception ex)
                {
                    step.Status = ReleaseSubmitStepStatus.Failed;
                    step.ErrorMessage = ex.Message;
                    step.StopTick();
                    // A copy is needed because a for-loop variable is shared, and the retry lambda
                    // would otherwise see its final value.
                    var failedIndex = index;
                    if (step.IsRetryable)
                        step.RetryCommand = new AsyncRelayCommand(() => RunStepsAsync(failedIndex));
                    ReportFailure(ex.Message);
                    // A failure after the file id was reserved, with no retry offered, gives the id back now.
                    if (!step.IsRetryable && _reservedFileId != 0)
                        _ = CleanupFailedReleaseAsync();
                    // Returning still runs the finally block, which clears IsSubmitting.
                    return;
                }
                step.Status = ReleaseSubmitStepStatus.Completed;
                step.IsActive = false;
                step.StopTick();
            }
            // Reached only when every step has completed.
            ReportSuccess();
        }
        finally
        {
            IsSubmitting = false;
        }
    }

    private void ReportFailure(string message)
    {
        // Picks the update texts or the publish texts by mode.
        var failedKey = IsEditMode ? "UpdateFailed" : "PublishFailed";
        SubmitStatusText = _localization.GetString("ReleaseForm.Task." + failedKey);
        ShowNotification?.Invoke(_localization.GetString($"ReleaseForm.Notification.{failedKey}Title"), message, NotificationType.Error);
    }

    private void ReportSuccess()
    {
        // A save-to-disk run has already reported through SavePackageAsync, so it sets no success
        // state.
        if (!IsEditMode && !UploadPackage)
            return;
        _submitSucceeded = true;
        // The id now belongs to a release and must not be given back.
        _reservedFileId = 0;
        DeleteStagingDir();
        SubmitStatusText = _localization.GetString(IsEditMode ? "ReleaseForm.Task.UpdateSuccess" : "ReleaseForm.Task.PublishSuccess");
        if (_submittedRelease is not null)
            OnReleaseSubmitted?.Invoke(_submittedRelease);
    }

    /// <summary>
    /// Throws when signed out, so the running step fails with a sign-in message.
    /// </summary>
    private string Token => string.IsNullOrWhiteSpace(CurrentToken)
        ? throw new InvalidOperationException(_localization.GetString("ProjectList.Notification.SignInRequired"))
        : CurrentToken;

    /// <summary>
    /// SelectedGameVersions holds plain objects; only the GameVersionOption items are kept.
    /// </summary>
    private IReadOnlyList<string> ChosenGameVersions => SelectedGameVersions.OfType<GameVersionOption>().Select(o => o.Name).ToList();

    /// <summary>
    /// Turns an unsuccessful result into an exception, so that RunStepsAsync marks the step failed
    /// with the server's message.
    /// </summary>
    private static void EnsureSuccess(ApiResult result)
    {
        if (!result.IsSuccess)
            throw new InvalidOperationException(result.Message);
    }

    private async Task UpdateReleaseAsync()
    {
        var release = _editingRelease!;
        var type = SelectedReleaseType?.Type ?? ReleaseType.Release;
        EnsureSuccess(await ApiService.UpdateReleaseAsync(Token, _project!.ProjectId, release.Id, VersionName.Trim(), type, ChosenGameVersions, Changelog));
        // A local copy carrying the new values; Updated is the local clock, not a server value.
        _submittedRelease = new Release
        {
            Id = release.Id, FileId = release.FileId, VersionName = VersionName.Trim(), Type = type, Updated = DateTime.Now,
            GameVersions = ChosenGameVersions.ToList(), Downloads = release.Downloads, UploadPath = release.UploadPath, Changelog = Changelog,
        };
    }

    private async Task ReserveFileIdAsync()
    {
        // A retry reuses an id that is already reserved instead of asking for another.
        if (_reservedFileId == 0)
            _reservedFileId = await ApiService.CreateReleaseFileIdAsync(Token, _project!.ProjectId);
    }

    private Task PrepareFilesAsync() => Task.Run(() =>
    {
        DeleteStagingDir();
        // A unique folder under release-staging for each run; the folder from any earlier run is
        // deleted first.
        _stagingDir = Path.Combine(AppDataPaths.GetDirectoryPath("release-staging"), Guid.NewGuid().ToString("N"));
        CopyDirectory(SelectedRepository!.Path, Path.Combine(_stagingDir, "files"));
    });

    private Task OrganizeFoldersAsync() => Task.Run(() =>
    {
        // Layout: staging/package/<entry name>/, so the zip holds one top folder named after the
        // repository entry.
        var addonDir = Path.Combine(_stagingDir!, "package", SelectedRepository!.Name);
        Directory.CreateDirectory(Path.GetDirectoryName(addonDir)!);
        // Moves instead of copying, so the files from PrepareFilesAsync now live under the package
        // folder.
        Directory.Move(Path.Combine(_stagingDir!, "files"), addonDir);
        _tocPath = Path.Combine(addonDir, SelectedRepository.Name + ".toc");
        // The folder's own TOC is named after the picked folder; it is packed under the entry name.
        var ownTocPath = Path.Combine(addonDir, Path.GetFileName(Path.TrimEndingDirectorySeparator(SelectedRepository.Path)) + ".toc");
        // For example, with the picked folder MyAddon and the entry name Tools, MyAddon.toc
        // becomes Tools.toc, overwriting any Tools.toc already there.
        if (ownTocPath != _tocPath && File.Exists(ownTocPath))
            File.Move(ownTocPath, _tocPath, true);
        // A folder without a TOC starts from an empty list, which the later steps fill in.
        _tocLines = File.Exists(_tocPath) ? File.ReadAllLines(_tocPath).ToList() : [];
    });

    private Task WriteProjectIdentifierAsync()
    {
        // Runs synchronously on the caller's thread, because it only edits the list in memory.
        SetTocField(ProjectIdTocField, _project!.ProjectId.ToString());
        return Task.CompletedTask;
    }

    private Task GenerateTocFilesAsync() => Task.Run(() =>
    {
        // A title already in the TOC is kept, while version and author are always overwritten.
        if (!_tocLines.Any(line => line.StartsWith("## Title:", StringComparison.Ordinal)))
            SetTocField("Title", SelectedRepository!.Name);
        SetTocField("Version", VersionName.Trim());
        SetTocField("Author", CurrentUserName);
        // A folder without a TOC of its own lists its code files, so the game loads them.
        if (!_tocLines.Any(line => line.Length > 0 && !line.StartsWith('#')))
        {
            var addonDir = Path.GetDirectoryName(_tocPath)!;
            _tocLines.AddRange(Directory.EnumerateFiles(addonDir, "*.*", SearchOption.AllDirectories)
                .Where(file => file.EndsWith(".lua", StringComparison.OrdinalIgnoreCase) || file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                .Select(file => Path.GetRelativePath(addonDir, file).Replace('/', '\\'))
                .Order(StringComparer.Ordinal));
        }
        // The only step that writes the TOC to disk.
        File.WriteAllLines(_tocPath, _tocLines);
    });

    /// <summary>Sets a "## Name: value" line, replacing an existing one or adding it after the other fields.</summary>
    private void SetTocField(string name, string value)
    {
        // For example, ("Version", "1.2") gives "## Version: 1.2".
        var line = $"## {name}: {value}";
        var index = _tocLines.FindIndex(l => l.StartsWith($"## {name}:", StringComparison.Ordinal));
        // A new field goes after the leading run of '#' lines: for ["## Title: X", "## Version:
        // 1", "Main.lua"], it is inserted at index 2.
        if (index >= 0)
            _tocLines[index] = line;
        else
            _tocLines.Insert(_tocLines.TakeWhile(l => l.StartsWith('#')).Count(), line);
    }

    private async Task CreateArchiveAsync()
    {
        // Looked up before Task.Run, so that DetailText is set after the await rather than inside
        // the worker.
        var step = SubmitSteps.First(s => s.Key == "CreatingArchive");
        await Task.Run(() =>
        {
            _archivePath = Path.Combine(_stagingDir!, $"{SelectedRepository!.Name}-{VersionName.Trim()}.zip");
            // The zip is written beside the package folder rather than inside it, so it does not
            // contain itself.
            ZipFile.CreateFromDirectory(Path.Combine(_stagingDir!, "package"), _archivePath);
            using var archive = File.OpenRead(_archivePath);
            // Lowercase hex MD5 and the byte length of the finished archive; the create step sends
            // both.
            _md5 = Convert.ToHexString(MD5.HashData(archive)).ToLowerInvariant();
            _size = archive.Length;
        });
        step.DetailText = string.Format(_localization.GetString("ReleaseForm.Detail.PackageInfo"), _md5, FormatSize(_size));
    }

    private async Task SavePackageAsync(string savePath)
    {
        // An existing file at the chosen path is overwritten.
        await Task.Run(() => File.Copy(_archivePath!, savePath, overwrite: true));
        DeleteStagingDir();
        ShowNotification?.Invoke(_localization.GetString("ReleaseForm.Notification.PackageReadyTitle"),
            string.Format(_localization.GetString("ReleaseForm.Notification.PackageReadyMessage"), savePath), NotificationType.Success);
    }

    private async Task UploadPackageAsync()
    {
        var step = SubmitSteps.First(s => s.Key == "UploadingPackage");
        // For example, 5 MB sent of 20 MB shows "25%"; Math.Max keeps a zero size from dividing by
        // zero.
        var progress = new Progress<long>(sent => step.DetailText = string.Format(
            _localization.GetString("ReleaseForm.Detail.UploadProgress"), FormatSize(sent), FormatSize(_size), $"{sent * 100 / Math.Max(_size, 1)}%"));
        // Stored for CreateReleaseAsync, which sends it along with the reserved id.
        _uploadPath = await ApiService.UploadReleasePackageAsync(Token, _project!.ProjectId, _reservedFileId, _archivePath!, progress);
    }

    private async Task CreateReleaseAsync() => EnsureSuccess(await ApiService.CreateReleaseAsync(Token, _project!.ProjectId, _reservedFileId,
        VersionName.Trim(), SelectedReleaseType?.Type ?? ReleaseType.Release, ChosenGameVersions, Changelog, _uploadPath, _md5, _size));

    private async Task VerifyReleaseAsync()
    {
        // A missing detail fails the step, which can be retried.
        _submittedRelease = await ApiService.GetReleaseFileDetailAsync(Token, _reservedFileId)
            ?? throw new InvalidOperationException(_localization.GetString("ProjectEdit.Notification.MissingReleaseId"));
    }

    /// <summary>Gives back a file id reserved by a create that did not finish, and removes the staging files.</summary>
    private async Task CleanupFailedReleaseAsync()
    {
        // The field is zeroed before any await, so a second call during cleanup returns at once.
        var fileId = _reservedFileId;
        var project = _project;
        _reservedFileId = 0;
        if (fileId == 0 || project is null)
            return;
        // Added to SubmitSteps only, not to the plan, so a retry never runs it.
        var step = new ReleaseSubmitStepViewModel("CancellingRelease", _localization.GetString("ReleaseForm.Step.CancellingRelease"), false);
        SubmitSteps.Add(step);
        step.Status = ReleaseSubmitStepStatus.Running;
        step.StartTick(_submitStart);
        // Called with true while the cleanup runs and with false in finally, whatever the outcome.
        OnReleaseCleanupChanged?.Invoke(true);
        try
        {
            // The staging files go first, so they are removed even when the server call fails.
            DeleteStagingDir();
            EnsureSuccess(await ApiService.DeleteReleaseFileAsync(Token, project.ProjectId, fileId));
            step.Status = ReleaseSubmitStepStatus.Completed;
        }
        catch (Exception ex)
        {
            step.Status = ReleaseSubmitStepStatus.Failed;
            step.ErrorMessage = ex.Message;
            ShowNotification?.Invoke(_localization.GetString("ReleaseForm.Notification.CleanupFailedTitle"), ex.Message, NotificationType.Error);
        }
        finally
        {
            step.StopTick();
            OnReleaseCleanupChanged?.Invoke(false);
        }
    }

    [RelayCommand]
    private void Cancel()
    {
        // After a successful submit, Cancel acts as "done" and clears the flag.
        if (_submitSucceeded)
        {
            _submitSucceeded = false;
            OnSubmitted?.Invoke();
        }
        else
        {
            // No cleanup happens while a submit is running.
            if (!IsSubmitting)
                _ = CleanupFailedReleaseAsync();
            OnCancel?.Invoke();
        }
    }

    [RelayCommand]
    private async Task CopyFileId()
    {
        if (CopyTextFunc is null)
            return;
        // In create mode FileId stays 0, which is what gets copied.
        await CopyTextFunc(FileId.ToString());
        ShowNotification?.Invoke(_localization.GetString("Notification.CopiedTitle"),
            _localization.GetString("ReleaseForm.Notification.FileIdCopied"), NotificationType.Success);
    }

    private void ClearSteps()
    {
        // Ticks are stopped before the steps are dropped.
        foreach (var step in SubmitSteps)
            step.StopTick(clearText: true);
        SubmitSteps.Clear();
        _plan.Clear();
    }

    private void DeleteStagingDir()
    {
        if (_stagingDir is not null && Directory.Exists(_stagingDir))
            Directory.Delete(_stagingDir, recursive: true);
        _stagingDir = null;
    }

    private static void CopyDirectory(string source, string target)
    {
        Directory.CreateDirectory(target);
        // Files are copied without overwrite into the freshly made target folder.
        foreach (var file in Directory.EnumerateFiles(source))
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
        // Hidden folders such as .git are not part of the add-on.
        foreach (var dir in Directory.EnumerateDirectories(source).Where(d => !Path.GetFileName(d).StartsWith('.')))
            CopyDirectory(dir, Path.Combine(target, Path.GetFileName(dir)));
    }

    /// <summary>
    /// The threshold is 1 MiB: 1,572,864 bytes show as "1.5 MB", and 512,000 bytes as "500.0 KB".
    /// </summary>
    private static string FormatSize(long bytes) => bytes >= 1 << 20 ? $"{bytes / 1048576.0:0.0} MB" : $"{bytes / 1024.0:0.0} KB";
}
