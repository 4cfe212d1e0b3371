using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.VisualTree;
using CalveTro.Creator.ViewModels;
using CalveTro.Shared.Services;
using Ursa.Controls;

namespace CalveTro.Creator.Views
{
    public partial class MainWindow : Window
    {
        // Position of the radial glow's focal point, in absolute units.
        private const double GlowCenterX = 95.0;
        private const double GlowCenterY = 15.0;

        // The gradient's reach is anchored to the window's height alone (see UpdateGlow), so the radius
        // is a fraction of window height.
        private const double GlowRadiusRatio = 0.77;

        private readonly HoverAwareWindowNotificationManager _notificationManager;

        public MainWindow()
        {
            InitializeComponent();

            _notificationManager = new HoverAwareWindowNotificationManager(this)
            {
                MaxItems = 5,
                Position = NotificationPosition.BottomRight
            };

            DataContextChanged += (_, _) => WireViewModel();
            Loaded += (_, _) => UpdateGlow();
            SizeChanged += (_, _) => UpdateGlow();

            // Disables the light-dismiss overlay for the download history button's flyout.
            if (DownloadHistoryButton.Flyout is Flyout flyout)
            {
                // With light dismiss off, the Deactivated and pointer-press handlers below are the
                // only things that close the flyout on an outside action.
                flyout.Popup.IsLightDismissEnabled = false;
            }

            // Close the download history panel the moment focus moves elsewhere: when the window is
            // deactivated, or when a pointer press lands outside the download history button.
            Deactivated += (_, _) => HideDownloadHistoryFlyout();
            // Tunnel routing runs this on the window before the pressed control sees the press, so
            // presses that inner controls mark handled still close the flyout.
            AddHandler(InputElement.PointerPressedEvent, HideDownloadHistoryFlyoutOnOutsidePress, RoutingStrategies.Tunnel);
        }

        private void WireViewModel()
        {
            // This runs on every DataContext change, replacing the delegate. A null or other
            // context leaves any earlier delegate in place.
            if (DataContext is not MainWindowViewModel viewModel) return;

            viewModel.ShowNotification = (title, content, type) =>
            {
                var notification = new Notification(title, content, type);
                _notificationManager.Show(notification, type);
            };
        }

        // Recomputes the glow's radius + colour from the current window height and accent colour.
        // The gradient is anchored to the window's height alone, and its center is a fixed position
        // (GlowCenterX, GlowCenterY).
        private void UpdateGlow()
        {
            var bounds = Bounds;
            // Before the first layout, bounds can be zero, which would give a zero radius, so this
            // waits for Loaded or SizeChanged.
            if (bounds.Width <= 0 || bounds.Height <= 0) return;

            // White is used when neither accent resource is found.
            var accent = Colors.White;
            var theme = ActualThemeVariant;
            if (Application.Current!.TryFindResource("AppAccentBrush", theme, out var brushRes)
                && brushRes is SolidColorBrush accentBrush)
            {
                accent = accentBrush.Color;
            }
            else if (Application.Current!.TryFindResource("AppAccentColor", theme, out var colorRes)
                && colorRes is Color accentColor)
            {
                accent = accentColor;
            }

            // Start the gradient at 30% opacity so the glow reads clearly against the dark title bar
            // and outer shadow without blending into either.
            var a0Center = Color.FromArgb(77, accent.R, accent.G, accent.B);
            var a0Stop = Color.FromArgb(0x00, accent.R, accent.G, accent.B);

            // For example, a 600-unit-tall window gives a radius of 0.77 × 600 = 462 units,
            // whatever the width.
            var radius = GlowRadiusRatio * bounds.Height;

            GlowBackground.Fill = new RadialGradientBrush
            {
                Center = new RelativePoint(GlowCenterX, GlowCenterY, RelativeUnit.Absolute),
                GradientOrigin = new RelativePoint(GlowCenterX, GlowCenterY, RelativeUnit.Absolute),
                RadiusX = new RelativeScalar(radius, RelativeUnit.Absolute),
                RadiusY = new RelativeScalar(radius, RelativeUnit.Absolute),
                GradientStops =
                {
                    new GradientStop(a0Center, 0.0),
                    new GradientStop(a0Stop, 1.0),
                }
            };
        }

        // Custom title bar — the inner rounded card (which holds the glow) is the titlebar itself, so the drag
        // handler lives on the whole card. Buttons inside it (the download history button) stop the drag at their
        // own ancestry check so they keep their own click behaviour.
        private void TitleBar_PointerPressed(object? sender, PointerPressedEventArgs e)
        {
            // A press anywhere inside a Button never starts a drag or a maximize toggle.
            if (e.Source is Visual { } source && source.FindAncestorOfType<Button>() is not null) return;

            var point = e.GetCurrentPoint(this);
            if (!point.Properties.IsLeftButtonPressed) return;

            if (e.ClickCount == 2)
            {
                // Don't gate on CanMaximize — on macOS we set it false to hide the green maximize control, but the
                // user should still be able to toggle zoom by double-clicking the titlebar.
                WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
                e.Handled = true;
                return;
            }

            BeginMoveDrag(e);
        }

        // Safety net for dismissing the download history flyout: this tunnel-phase handler closes it on any
        // pointer press that doesn't land on the download history button.
        private void HideDownloadHistoryFlyoutOnOutsidePress(object? sender, PointerPressedEventArgs e)
        {
            if (DownloadHistoryButton.Flyout is not Flyout flyout || !flyout.IsOpen) return;

            // Presses on the button itself are left to the button's own click handling, so the
            // same press doesn't both close and reopen the flyout.
            if (e.Source is Visual source && DownloadHistoryButton.IsVisualAncestorOf(source)) return;

            HideDownloadHistoryFlyout();
        }

        private void HideDownloadHistoryFlyout()
        {
            // This does nothing if the flyout is already closed, since both handlers call it.
            if (DownloadHistoryButton.Flyout is Flyout flyout && flyout.IsOpen)
            {
                flyout.Hide();
            }
        }
    }
}
