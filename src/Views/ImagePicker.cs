/*
 * Opens the platform's file, save and folder dialogs from a control's window, with dialog titles
 * and filter names taken from LocalizationService. Chosen images go through EncodeAsync, which
 * decodes them with SkiaSharp, and then through ToWebp, which crops and scales logos to a square
 * and re-encodes every image as WebP. The save and folder pickers return a local path, or null.
 */
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using Avalonia.Platform.Storage;
using CalveTro.Creator.Services;
using CalveTro.Creator.ViewModels;
using SkiaSharp;

namespace CalveTro.Creator.Views;

/// <summary>The file and folder pickers the pages hand to their view models.</summary>
internal static class ImagePicker
{
    private const int LogoSize = 400;

    /// <summary>
    /// Requires owner to be attached to a window, because the TopLevel found for it is used without
    /// a null check.
    /// </summary>
    private static IStorageProvider Storage(Control owner) => TopLevel.GetTopLevel(owner)!.StorageProvider;

    private static string Text(string key) => LocalizationService.Instance.GetString(key);

    private static FilePickerFileType ImageFiles => new(Text("FileType.Images"))
    {
        Patterns = ["*.png", "*.jpg", "*.jpeg", "*.webp", "*.gif", "*.bmp"],
    };

    /// <summary>A logo: centre-cropped to a square, scaled to 400×400 and encoded as WebP.</summary>
    public static async Task<PickedLogo?> PickLogoAsync(Control owner)
    {
        var files = await Storage(owner).OpenFilePickerAsync(new FilePickerOpenOptions
        {
            Title = Text("Dialog.ChooseProjectLogo"),
            FileTypeFilter = [ImageFiles],
        });
        // Cancelling gives an empty list and so null; a file that SkiaSharp cannot decode also
        // gives null.
        return files.Count == 0 ? null : await EncodeAsync(files[0], square: true);
    }

    /// <summary>Screenshots, each encoded as WebP; an empty list means the picker was cancelled.</summary>
    public static async Task<IReadOnlyList<PickedLogo>> PickScreenshotsAsync(Control owner)
    {
        var files = await Storage(owner).OpenFilePickerAsync(new FilePickerOpenOptions
        {
            Title = Text("Dialog.ChooseScreenshots"),
            FileTypeFilter = [ImageFiles],
            AllowMultiple = true,
        });
        var picked = new List<PickedLogo>();
        foreach (var file in files)
        {
            // Files that SkiaSharp cannot decode are dropped, so the list can be shorter than the
            // selection, or empty even when files were chosen.
            if (await EncodeAsync(file, square: false) is { } image)
                picked.Add(image);
        }
        return picked;
    }

    public static async Task<string?> PickZipSavePathAsync(Control owner, string suggestedName)
    {
        var file = await Storage(owner).SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = Text("Dialog.SaveReleasePackage"),
            SuggestedFileName = suggestedName,
            DefaultExtension = "zip",
            FileTypeChoices = [new FilePickerFileType(Text("FileType.ZipArchive")) { Patterns = ["*.zip"] }],
        });
        // Null when the dialog is cancelled, or when the chosen item has no local file-system
        // path.
        return file?.TryGetLocalPath();
    }

    public static async Task<string?> PickFolderAsync(Control owner)
    {
        var folders = await Storage(owner).OpenFolderPickerAsync(new FolderPickerOpenOptions { Title = Text("Dialog.ChooseRepositoryFolder") });
        return folders.Count == 0 ? null : folders[0].TryGetLocalPath();
    }

    private static async Task<PickedLogo?> EncodeAsync(IStorageFile file, bool square)
    {
        await using var stream = await file.OpenReadAsync();
        // Decode returns null for data it cannot read; the bitmap is disposed only after ToWebp
        // has returned.
        using var decoded = SKBitmap.Decode(stream);
        return decoded is null ? null : ToWebp(decoded, square);
    }

    internal static PickedLogo ToWebp(SKBitmap source, bool square)
    {
        using var image = SKImage.FromBitmap(source);
        SKImage? cropped = null;
        if (square)
        {
            var side = Math.Min(source.Width, source.Height);
            using var surface = SKSurface.Create(new SKImageInfo(LogoSize, LogoSize));
            // Centres the largest square: an 800×600 source gives side 600 and a crop starting at
            // (100, 0), which is then scaled onto the 400×400 surface with Mitchell cubic
            // sampling, so sources smaller than that are scaled up.
            var crop = SKRect.Create((source.Width - side) / 2f, (source.Height - side) / 2f, side, side);
            surface.Canvas.DrawImage(image, crop, SKRect.Create(LogoSize, LogoSize), new SKSamplingOptions(SKCubicResampler.Mitchell));
            cropped = surface.Snapshot();
        }
        // Screenshots are encoded at their original size; quality 90 applies to both paths.
        using var data = (cropped ?? image).Encode(SKEncodedImageFormat.Webp, 90);
        cropped?.Dispose();
        var bytes = data.ToArray();
        // One WebP byte array supplies the preview Bitmap, its Base64 text, its length and the raw
        // bytes.
        return new PickedLogo(new Bitmap(new MemoryStream(bytes)), Convert.ToBase64String(bytes), bytes.LongLength, bytes);
    }
}
