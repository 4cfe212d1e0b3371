/*
 * Holds two UI helpers: a one-time class handler that clears focus on presses outside focusable
 * controls, and a notification manager that times its own cards. Show asks the base for a card
 * that never expires, then polls every 250 ms. Each tick deducts time only while the pointer is
 * off the card, and the card closes once the budget runs out.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Avalonia.VisualTree;

namespace CalveTro.Shared.Services;

public static class GlobalInputBehaviors
{
    private static bool s_registered;

    /// <summary>
    /// A press outside any focusable control clears keyboard focus, so text boxes that commit on
    /// LostFocus commit when the user clicks elsewhere.
    /// </summary>
    public static void Register()
    {
        if (s_registered)
            return;
        s_registered = true;
        // Tunnel routing with handledEventsToo lets this run even for presses a child control
        // handles.
        InputElement.PointerPressedEvent.AddClassHandler<TopLevel>((topLevel, e) =>
        {
            var source = e.Source as Visual;
            var focusable = source?.GetSelfAndVisualAncestors().OfType<InputElement>().FirstOrDefault(element => element.Focusable);
            // The window itself is focusable, so reaching the TopLevel means nothing focusable was
            // pressed.
            if (focusable is null || focusable is TopLevel)
                topLevel.FocusManager?.Focus(null);
        }, RoutingStrategies.Tunnel, handledEventsToo: true);
    }
}

/// <summary>
/// A notification manager whose cards close after a few seconds, but stay open while the pointer
/// is over them.
/// </summary>
public class HoverAwareWindowNotificationManager(TopLevel host) : WindowNotificationManager(host)
{
    private static readonly TimeSpan Lifetime = TimeSpan.FromSeconds(5);

    protected override Type StyleKeyOverride => typeof(WindowNotificationManager);

    public new void Show(object content, NotificationType type, TimeSpan? expiration = null, Action? onClick = null,
        Action? onClose = null, string[]? classes = null)
    {
        base.Show(content, type, TimeSpan.Zero, onClick, onClose, classes);
        var card = this.GetVisualDescendants().OfType<NotificationCard>().LastOrDefault(c => c.Content == content);
        var remaining = expiration ?? Lifetime;
        var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };
        timer.Tick += (_, _) =>
        {
            // The card may not be in the visual tree right after Show, so each tick retries the
            // lookup.
            card ??= this.GetVisualDescendants().OfType<NotificationCard>().LastOrDefault(c => c.Content == content);
            if (card is null || card.IsClosed)
            {
                timer.Stop();
                return;
            }
            if (!card.IsPointerOver)
                remaining -= timer.Interval;
            if (remaining <= TimeSpan.Zero)
            {
                timer.Stop();
                card.Close();
            }
        };
        timer.Start();
    }
}
