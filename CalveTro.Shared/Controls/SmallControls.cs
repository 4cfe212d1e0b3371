using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Avalonia.Media.Imaging;

namespace CalveTro.Shared.Controls;

/// <summary>An attached tooltip that any control, including code-built ones, can bind.</summary>
public class AppToolTip
{
    public static readonly AttachedProperty<object?> TipProperty =
        AvaloniaProperty.RegisterAttached<AppToolTip, Control, object?>("Tip");

    static AppToolTip()
    {
        TipProperty.Changed.AddClassHandler<Control>((control, e) => ToolTip.SetTip(control, e.NewValue));
    }

    public static object? GetTip(Control control) => control.GetValue(TipProperty);

    public static void SetTip(Control control, object? value) => control.SetValue(TipProperty, value);
}

/// <summary>A section title: a short accent bar followed by bold accent-coloured text.</summary>
public class SectionHeader : StackPanel
{
    public static readonly StyledProperty<string?> TextProperty = AvaloniaProperty.Register<SectionHeader, string?>(nameof(Text));

    public string? Text { get => GetValue(TextProperty); set => SetValue(TextProperty, value); }

    protected override Type StyleKeyOverride => typeof(StackPanel);

    public SectionHeader()
    {
        Orientation = Orientation.Horizontal;
        Spacing = 10;
        var accent = new Border { Width = 3, Height = 14, CornerRadius = new CornerRadius(2), VerticalAlignment = VerticalAlignment.Center };
        accent.Bind(Border.BackgroundProperty, accent.GetResourceObservable("AppAccentBrush"));
        var text = new TextBlock { FontSize = 11, FontWeight = FontWeight.Bold, LetterSpacing = 1.5, VerticalAlignment = VerticalAlignment.Center };
        text.Bind(TextBlock.ForegroundProperty, text.GetResourceObservable("AppAccentBrush"));
        text[!TextBlock.TextProperty] = this[!TextProperty];
        Children.Add(accent);
        Children.Add(text);
    }
}

public record ImageViewerItem(Bitmap? Image, long? ByteSize, byte[]? Bytes);
