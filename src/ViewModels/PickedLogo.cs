using Avalonia.Media.Imaging;

namespace CalveTro.Creator.ViewModels;

/// <summary>
/// A user-picked logo image. Bundles the preview <see cref="Bitmap"/> with the
/// WebP data as base64, its optional size and the optional raw bytes.
/// </summary>
/// <param name="ImageBytes">The raw WebP bytes, if available.</param>
public sealed record PickedLogo(Bitmap Bitmap, string WebpBase64, long? ByteSize = null, byte[]? ImageBytes = null);
