/*
 * Represents one screenshot in the project editor. It is either a local image supplied with its
 * bitmap, WebP Base64 text and bytes, or a remote one identified by a path and fetched later
 * through LoadRemoteImageAsync. Deletion goes through the owner's callback with this row. The
 * tooltip text is re-read from localization when OnCultureChanged is called.
 */
using System.Text;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Creator.Services;
using Avalonia.Media.Imaging;

namespace CalveTro.Creator.ViewModels;

public partial class ScreenshotRowViewModel : ObservableObject
{
    private readonly Action<ScreenshotRowViewModel> _delete;

    [ObservableProperty]
    private bool _isReviewFailed;

    [ObservableProperty]
    private Bitmap? _imageSource;

    [ObservableProperty]
    private long? _imageByteSize;

    [ObservableProperty]
    private bool _isImageLoadFailed;

    [ObservableProperty]
    private bool _isImageLoading;

    public string PendingUploadName { get; set; } = "";

    public ScreenshotRowViewModel(
        int index,
        Bitmap? imageSource,
        string? webpBase64,
        long? imageByteSize,
        byte[]? imageBytes,
        Action<ScreenshotRowViewModel> delete,
        bool canDelete,
        string? remotePath = null,
        bool isReviewFailed = false)
    {
        Index = index;
        ImageSource = imageSource;
        WebpBase64 = webpBase64 ?? "";
        ImageByteSize = imageByteSize;
        ImageBytes = imageBytes;
        RemotePath = remotePath;
        CanDelete = canDelete;
        IsReviewFailed = isReviewFailed;
        // A remote screenshot without a bitmap shows as loading right away, even before
        // LoadRemoteImageAsync is called.
        IsImageLoading = imageSource is null && !string.IsNullOrWhiteSpace(remotePath);
        _delete = delete;
        DeleteCommand = new RelayCommand(() => _delete(this));
    }

    public int Index { get; }

    public string? RemotePath { get; }

    public string WebpBase64 { get; }

    public byte[]? ImageBytes { get; private set; }

    public bool IsLocal => string.IsNullOrWhiteSpace(RemotePath);

    public bool CanDelete { get; }

    public string DeleteTooltip => LocalizationService.Instance.GetString("ProjectEdit.Screenshots.RemoveImage");

    public IRelayCommand DeleteCommand { get; }

    public void OnCultureChanged()
    {
        OnPropertyChanged(nameof(DeleteTooltip));
    }

    public async Task LoadRemoteImageAsync()
    {
        // Does nothing for local rows or when a bitmap is already present, so calling it again
        // after a successful load skips the fetch.
        if (ImageSource is not null || string.IsNullOrWhiteSpace(RemotePath))
        {
            return;
        }

        IsImageLoading = true;
        IsImageLoadFailed = false;
        // A null result clears the bitmap, size and bytes and marks the load as failed.
        var result = await ProjectListPageViewModel.LoadRemoteImageAsync(RemotePath);
        ImageSource = result?.Bitmap;
        ImageByteSize = result?.ByteSize;
        ImageBytes = result?.Bytes;
        // ImageBytes is a plain property, not a generated observable one, so its change
        // notification is raised by hand.
        OnPropertyChanged(nameof(ImageBytes));
        IsImageLoading = false;
        IsImageLoadFailed = ImageSource is null;
    }
}
