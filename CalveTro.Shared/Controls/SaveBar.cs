using System.Windows.Input;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;

namespace CalveTro.Shared.Controls;

/// <summary>A bar with a message and Discard/Save buttons, shown while there are unsaved changes.</summary>
public class SaveBar : ContentControl
{
    public static readonly StyledProperty<bool> IsDirtyProperty = AvaloniaProperty.Register<SaveBar, bool>(nameof(IsDirty));
    public static readonly StyledProperty<string?> MessageProperty = AvaloniaProperty.Register<SaveBar, string?>(nameof(Message));
    public static readonly StyledProperty<string?> DiscardTextProperty = AvaloniaProperty.Register<SaveBar, string?>(nameof(DiscardText));
    public static readonly StyledProperty<string?> SaveTextProperty = AvaloniaProperty.Register<SaveBar, string?>(nameof(SaveText));
    public static readonly StyledProperty<ICommand?> DiscardCommandProperty = AvaloniaProperty.Register<SaveBar, ICommand?>(nameof(DiscardCommand));
    public static readonly StyledProperty<ICommand?> SaveCommandProperty = AvaloniaProperty.Register<SaveBar, ICommand?>(nameof(SaveCommand));

    public bool IsDirty { get => GetValue(IsDirtyProperty); set => SetValue(IsDirtyProperty, value); }
    public string? Message { get => GetValue(MessageProperty); set => SetValue(MessageProperty, value); }
    public string? DiscardText { get => GetValue(DiscardTextProperty); set => SetValue(DiscardTextProperty, value); }
    public string? SaveText { get => GetValue(SaveTextProperty); set => SetValue(SaveTextProperty, value); }
    public ICommand? DiscardCommand { get => GetValue(DiscardCommandProperty); set => SetValue(DiscardCommandProperty, value); }
    public ICommand? SaveCommand { get => GetValue(SaveCommandProperty); set => SetValue(SaveCommandProperty, value); }

    protected override Type StyleKeyOverride => typeof(ContentControl);

    public SaveBar()
    {
        var message = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Foreground = Brushes.White };
        message[!TextBlock.TextProperty] = this[!MessageProperty];

        var discard = new Button();
        discard[!ContentProperty] = this[!DiscardTextProperty];
        discard[!Button.CommandProperty] = this[!DiscardCommandProperty];

        var save = new Button();
        save.Classes.Add("Primary");
        save[!ContentProperty] = this[!SaveTextProperty];
        save[!Button.CommandProperty] = this[!SaveCommandProperty];

        var buttons = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, Children = { discard, save } };
        Grid.SetColumn(buttons, 1);

        var bar = new Border
        {
            Height = 56,
            Padding = new Thickness(16, 0),
            CornerRadius = new CornerRadius(8),
            Background = new SolidColorBrush(Color.Parse("#2E3036")),
            BorderBrush = new SolidColorBrush(Color.Parse("#3A3A3F")),
            BorderThickness = new Thickness(1),
            Child = new Grid { ColumnDefinitions = new ColumnDefinitions("*,Auto"), Children = { message, buttons } },
        };
        bar[!IsVisibleProperty] = this[!IsDirtyProperty];
        Content = bar;
    }
}
