using System.Globalization;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Data.Converters;
using Avalonia.Media;

namespace CalveTro.Shared.Converters;

/// <summary>true → the AppAccentBrush resource; false → Transparent.</summary>
public class BoolToAccentConverter : IValueConverter
{
    public static BoolToAccentConverter Instance { get; } = new();

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        if (value is true && Application.Current?.TryFindResource("AppAccentBrush", out var brush) == true)
            return brush;
        return Brushes.Transparent;
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
        throw new NotSupportedException();
}
