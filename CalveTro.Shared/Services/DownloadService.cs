/*
 * Streams each requested URL into a file on a background task and mirrors its progress, completion
 * or failure onto a DownloadItem the UI binds to. Every item update and every completion event is
 * posted to the Avalonia UI thread, so DownloadCompleted and DownloadFailed handlers run there.
 * Items holds newest first. The commands skip items still downloading, so a running transfer's
 * record and file stay in place.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace CalveTro.Shared.Services;

/// <summary>Runs file downloads in the background and keeps their history for the download flyout.</summary>
public partial class DownloadService : ObservableObject
{
    public DownloadService()
    {
        // HasItems, IsEmpty and ActiveCount are computed on read and have no backing field, so
        // each add or remove has to announce them or bindings go stale.
        Items.CollectionChanged += (_, _) =>
        {
            OnPropertyChanged(nameof(HasItems));
            OnPropertyChanged(nameof(IsEmpty));
            OnPropertyChanged(nameof(ActiveCount));
        };
    }

    public event Action<DownloadItem>? DownloadCompleted;
    public event Action<DownloadItem>? DownloadFailed;

    public ObservableCollection<DownloadItem> Items { get; } = [];

    public bool HasItems => Items.Count > 0;
    public bool IsEmpty => Items.Count == 0;
    /// <summary>
    /// It can change without any collection change, which is why Finish raises it again.
    /// </summary>
    public int ActiveCount => Items.Count(item => item.IsDownloading);

    /// <summary>A short pulse, set when a download starts or ends and reset after a moment.</summary>
    [ObservableProperty]
    private bool _hasNewDownloads;

    public DownloadItem StartDownload(string url, string filePath)
    {
        var item = new DownloadItem(filePath);
        Items.Insert(0, item);
        Pulse();
        // Not awaited: the caller gets the item at once and follows the download through its
        // properties.
        _ = RunAsync(item, url);
        return item;
    }

    private async Task RunAsync(DownloadItem item, string url)
    {
        var watch = Stopwatch.StartNew();
        try
        {
            // ResponseHeadersRead returns as soon as headers arrive, so the body is read in chunks
            // and not buffered whole.
            using var response = await ApiService.Http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead);
            response.EnsureSuccessStatusCode();
            // Null when the server sends no length header; ReportProgress then switches the item
            // to an indeterminate bar.
            var total = response.Content.Headers.ContentLength;
            await using (var source = await response.Content.ReadAsStreamAsync())
            await using (var target = File.Create(item.FilePath))
            {
                var buffer = new byte[81920];
                long received = 0;
                int read;
                while ((read = await source.ReadAsync(buffer)) > 0)
                {
                    await target.WriteAsync(buffer.AsMemory(0, read));
                    received += read;
                    // Clamped to one millisecond so the speed division cannot divide by zero on
                    // the first chunk.
                    var seconds = Math.Max(watch.Elapsed.TotalSeconds, 0.001);
                    Dispatcher.UIThread.Post(() => item.ReportProgress(received, total, received / seconds));
                }
            }
            // Runs after both streams are disposed, so the file is closed before Complete reads
            // its size.
            Dispatcher.UIThread.Post(() =>
            {
                item.Complete();
                Finish(item, DownloadCompleted);
            });
        }
        catch (Exception ex) when (ex is HttpRequestException or IOException or UnauthorizedAccessException or TaskCanceledException)
        {
            Dispatcher.UIThread.Post(() =>
            {
                item.Fail(ex.Message);
                Finish(item, DownloadFailed);
            });
        }
    }

    /// <summary>
    /// Shared tail of success and failure: refresh ActiveCount, pulse the badge, then raise the
    /// given event.
    /// </summary>
    private void Finish(DownloadItem item, Action<DownloadItem>? handler)
    {
        OnPropertyChanged(nameof(ActiveCount));
        Pulse();
        handler?.Invoke(item);
    }

    private void Pulse()
    {
        HasNewDownloads = true;
        // Clears the flag 1.5 seconds later on the UI thread.
        DispatcherTimer.RunOnce(() => HasNewDownloads = false, TimeSpan.FromSeconds(1.5));
    }

    [RelayCommand]
    private void ClearFinished()
    {
        // ToList snapshots the matches, because removing from Items while enumerating it would
        // throw.
        foreach (var item in Items.Where(item => !item.IsDownloading).ToList())
            Items.Remove(item);
    }

    [RelayCommand]
    private void DeleteAll()
    {
        // Files are deleted first; ClearFinished then drops the same finished records.
        foreach (var item in Items.Where(item => !item.IsDownloading))
            DeleteFileOf(item);
        ClearFinished();
    }

    [RelayCommand]
    private void DeleteFile(DownloadItem? item)
    {
        if (item is not null && !item.IsDownloading)
            DeleteFileOf(item);
    }

    [RelayCommand]
    private void RemoveRecord(DownloadItem? item)
    {
        if (item is not null && !item.IsDownloading)
            Items.Remove(item);
    }

    private static void DeleteFileOf(DownloadItem item)
    {
        try
        {
            File.Delete(item.FilePath);
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            // A file that cannot be removed stays, and the record does not call it missing.
        }
        // Read back from disk, so a delete that failed leaves IsFileMissing false while the file
        // remains.
        item.IsFileMissing = !File.Exists(item.FilePath);
    }
}

public partial class DownloadItem(string filePath) : ObservableObject
{
    public string FilePath { get; } = filePath;
    public string FileName { get; } = Path.GetFileName(filePath);

    [ObservableProperty] private bool _isFileMissing;
    [ObservableProperty] private bool _isCompleted;
    [ObservableProperty] private bool _isDownloading = true;
    [ObservableProperty] private bool _isIndeterminate = true;
    [ObservableProperty] private bool _hasError;
    [ObservableProperty] private double _progress;
    [ObservableProperty] private string _sizeText = "";
    [ObservableProperty] private string _speedText = "";
    [ObservableProperty] private string _statusText = "";
    [ObservableProperty] private string? _errorMessage;

    internal void ReportProgress(long received, long? total, double bytesPerSecond)
    {
        // A missing or zero total means progress is unknown. Example: 5,242,880 of 10,485,760
        // bytes gives Progress 50 and SizeText "5.0 MB / 10.0 MB".
        IsIndeterminate = total is null or 0;
        Progress = IsIndeterminate ? 0 : received * 100.0 / total!.Value;
        SizeText = total is > 0 ? $"{FormatSize(received)} / {FormatSize(total.Value)}" : FormatSize(received);
        // The speed is the average since the request began, not the rate of the latest chunk.
        SpeedText = $"{FormatSize((long)bytesPerSecond)}/s";
    }

    internal void Complete()
    {
        IsDownloading = false;
        IsCompleted = true;
        Progress = 100;
        // Taken from the finished file on disk, so it is filled in even when no length header
        // came.
        SizeText = FormatSize(new FileInfo(FilePath).Length);
        SpeedText = "";
        StatusText = DateTime.Now.ToString("HH:mm");
    }

    internal void Fail(string message)
    {
        IsDownloading = false;
        HasError = true;
        ErrorMessage = message;
        SpeedText = "";
    }

    [RelayCommand]
    private void OpenLocation()
    {
        var folder = Path.GetDirectoryName(FilePath);
        ExternalLinkLauncher.Open(folder);
    }

    /// <summary>
    /// Binary units: 1536 gives "1.5 KB", 1,048,576 gives "1.0 MB", 900 gives "900 B".
    /// </summary>
    private static string FormatSize(long bytes) => bytes switch
    {
        >= 1 << 20 => $"{bytes / 1048576.0:0.0} MB",
        >= 1 << 10 => $"{bytes / 1024.0:0.0} KB",
        _ => $"{bytes} B",
    };
}
