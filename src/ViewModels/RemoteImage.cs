/*
 * Holds a downloaded image as a bitmap together with its raw bytes and byte size.
 */
using Avalonia.Media.Imaging;

namespace CalveTro.Creator.ViewModels;

internal sealed record RemoteImage(Bitmap Bitmap, long ByteSize, byte[] Bytes);
