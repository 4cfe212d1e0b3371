/*
 * Drives a QR-code login screen and a proxy settings panel. LoadQrCodeAsync fetches a QR image and
 * scene from ApiService, then starts a 60-second draining progress bar and a loop that polls the
 * login status every 3 s. When the status is confirmed, it fetches user info and raises
 * OnLoginSucceeded on the UI thread. _pollCts links the QR request to its polling loop so a newer
 * load, an expiry or a confirmation cancels both, and _blurAnimationCts keeps only one blur
 * animation running. The proxy panel loads settings from ProxySettingsStore, and saving them also
 * applies them to ApiService.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CalveTro.Creator.Services;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.ViewModels;

public partial class LoginWindowViewModel : ViewModelBase
{
    /// <summary>
    /// HandleGetInfoFailureAsync increments before comparing with '&gt;', so the first two
    /// user-info failures offer a blurred retry and the third ends with an error. RefreshQrCode
    /// does not reset the count, so failures add up across retries.
    /// </summary>
    private const int MaxGetInfoFailures = 2;
    /// <summary>
    /// With 240 ms and 16 ms frames, AnimateQrBlurToAsync runs 240 / 16 = 15 steps.
    /// </summary>
    private const double QrBlurMaxRadius = 7;
    private const int QrBlurAnimationMs = 240;
    private const int QrBlurFrameMs = 16;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasQrCode))]
    private Bitmap? _qrCodeBitmap;

    [ObservableProperty]
    private bool _isLoading;

    [ObservableProperty]
    private bool _showQrSection;

    /// <summary>
    /// If any of these three flags is set, the refresh overlay shows, the progress bar hides and
    /// the image is dimmed to 0.45 opacity.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowQrProgress))]
    [NotifyPropertyChangedFor(nameof(IsQrRefreshOverlayVisible))]
    [NotifyPropertyChangedFor(nameof(QrImageOpacity))]
    private bool _isRefreshingQrCode;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowQrProgress))]
    [NotifyPropertyChangedFor(nameof(IsQrRefreshOverlayVisible))]
    [NotifyPropertyChangedFor(nameof(QrImageOpacity))]
    private bool _isAwaitingQrRefresh;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowQrProgress))]
    [NotifyPropertyChangedFor(nameof(IsQrRefreshOverlayVisible))]
    [NotifyPropertyChangedFor(nameof(QrImageOpacity))]
    private bool _isQrRefreshTransitionActive;

    [ObservableProperty]
    private double _qrBlurRadius;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasError))]
    private string? _errorText;

    private const double QrExpirySeconds = 60;

    private readonly LocalizationService _localization = LocalizationService.Instance;
    /// <summary>
    /// A new source is created for each QR load. Its token goes to both the generation request and
    /// the polling loop started for it.
    /// </summary>
    private CancellationTokenSource? _pollCts;
    private DispatcherTimer? _expiryTimer;
    /// <summary>
    /// The countdown reads this UTC start time on every tick, so late timer ticks do not slow the
    /// drain.
    /// </summary>
    private DateTime _qrStartTime;
    private int _getInfoFailureCount;
    private CancellationTokenSource? _blurAnimationCts;

    /// <summary>
    /// Receives the login token and the user info, and is invoked on the UI thread.
    /// </summary>
    public Action<string, UserInfo>? OnLoginSucceeded { get; set; }
    /// <summary>
    /// Raised when the countdown runs out, after the final user-info failure, and from
    /// ShowCreatorAccessRequired.
    /// </summary>
    public Action? OnQrExpired { get; set; }

    public bool HasQrCode => QrCodeBitmap is not null;
    public bool HasError => ErrorText is not null;
    public bool IsQrRefreshOverlayVisible
        => IsQrRefreshTransitionActive || IsAwaitingQrRefresh || IsRefreshingQrCode;

    public bool ShowQrProgress => !IsQrRefreshOverlayVisible;

    public double QrImageOpacity => IsQrRefreshOverlayVisible ? 0.45 : 1.0;

    [ObservableProperty]
    private double _qrProgressFraction = 1.0;

    // ---- Proxy settings ----
    [ObservableProperty] private bool _showProxyPanel;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsProxyNone), nameof(IsProxyHttp), nameof(IsProxySocks5), nameof(IsProxyEnabled))]
    private ProxyType _selectedProxyType;

    /// <summary>Reflects SelectedProxyType == None (drives RadioButton.IsChecked binding).</summary>
    public bool IsProxyNone
    {
        get => SelectedProxyType == ProxyType.None;
        // Setting false is ignored, so unchecking one radio button never overwrites the choice
        // made by checking another.
        set { if (value) SelectedProxyType = ProxyType.None; }
    }

    /// <summary>Reflects SelectedProxyType == Http (drives RadioButton.IsChecked binding).</summary>
    public bool IsProxyHttp
    {
        get => SelectedProxyType == ProxyType.Http;
        set { if (value) SelectedProxyType = ProxyType.Http; }
    }

    /// <summary>Reflects SelectedProxyType == Socks5 (drives RadioButton.IsChecked binding).</summary>
    public bool IsProxySocks5
    {
        get => SelectedProxyType == ProxyType.Socks5;
        set { if (value) SelectedProxyType = ProxyType.Socks5; }
    }

    /// <summary>Host / Port / Credentials fields are active when a proxy is selected.</summary>
    public bool IsProxyEnabled => SelectedProxyType != ProxyType.None;

    [ObservableProperty] private string _proxyHost = "";
    /// <summary>
    /// The port is held as text for the input field and parsed only when settings are saved.
    /// </summary>
    [ObservableProperty] private string _proxyPort = "8080";
    [ObservableProperty] private string _proxyUsername = "";
    [ObservableProperty] private string _proxyPassword = "";
    [ObservableProperty] private bool   _proxySaved;

    public LoginWindowViewModel()
    {
        // Assigning the backing fields directly sets the initial values without raising change
        // notifications.
        var saved = ProxySettingsStore.Load();
        _selectedProxyType = saved.Type;
        _proxyHost         = saved.Host;
        _proxyPort         = saved.Port.ToString();
        _proxyUsername     = saved.Username;
        _proxyPassword     = saved.Password;
    }

    [RelayCommand]
    private void ToggleProxyPanel()
    {
        if (!ShowProxyPanel)
        {
            // Refresh from saved settings every time the panel is opened
            var s = ProxySettingsStore.Load();
            SelectedProxyType = s.Type;
            ProxyHost         = s.Host;
            ProxyPort         = s.Port.ToString();
            ProxyUsername     = s.Username;
            ProxyPassword     = s.Password;
            ProxySaved        = false;
        }
        ShowProxyPanel = !ShowProxyPanel;
    }

    [RelayCommand]
    private Task Login()
    {
        // A manual login starts the failure count from zero and does a full, non-refresh load.
        _getInfoFailureCount = 0;
        return LoadQrCodeAsync();
    }

    [RelayCommand]
    private async Task SaveProxySettingsAsync()
    {
        // A failed parse leaves port at 0, and out-of-range values also become 0. For example,
        // "70000" is stored as 0.
        _ = int.TryParse(ProxyPort, out var port);
        var settings = ProxySettingsStore.Normalize(new ProxySettings
        {
            Type     = SelectedProxyType,
            Host     = ProxyHost.Trim(),
            Port     = port is >= 1 and <= 65535 ? port : 0,
            Username = ProxyUsername.Trim(),
            Password = ProxyPassword
        });
        ProxySettingsStore.Save(settings);
        ApiService.ConfigureProxy(settings);

        // Writing the normalized values back makes the fields show exactly what was stored.
        SelectedProxyType = settings.Type;
        ProxyHost         = settings.Host;
        ProxyPort         = settings.Port.ToString();
        ProxyUsername     = settings.Username;
        ProxyPassword     = settings.Password;

        // Shows the saved indicator for 2.5 s.
        ProxySaved = true;
        await Task.Delay(2500);
        ProxySaved = false;
    }

    [RelayCommand]
    private Task RefreshQrCode()
    {
        // Works only after HandleGetInfoFailureAsync has set IsAwaitingQrRefresh, and ignores
        // repeated clicks while a refresh is running. The blur stays at its maximum until the new
        // image arrives.
        if (!IsAwaitingQrRefresh || IsRefreshingQrCode)
            return Task.CompletedTask;

        IsRefreshingQrCode = true;
        QrBlurRadius = QrBlurMaxRadius;
        IsAwaitingQrRefresh = false;

        return LoadQrCodeAsync(isAutoRefresh: true);
    }

    public void ShowCreatorAccessRequired()
    {
        // Stops the countdown and polling and clears the overlay flags, but leaves the current
        // bitmap in place.
        StopExpiryCountdown();
        _pollCts?.Cancel();
        IsLoading = false;
        IsAwaitingQrRefresh = false;
        IsQrRefreshTransitionActive = false;
        IsRefreshingQrCode = false;
        ErrorText = _localization.GetString("Login.Error.CreatorAccessRequired");
        OnQrExpired?.Invoke();
    }

    // ---- Private helpers ----

    private async Task LoadQrCodeAsync(bool isAutoRefresh = false)
    {
        IsLoading = true;
        ErrorText = null;
        QrProgressFraction = 1.0;

        // An auto-refresh keeps the old image visible under full blur. A manual load clears the
        // image and hides the QR section.
        if (isAutoRefresh)
        {
            IsRefreshingQrCode = true;
            QrBlurRadius = QrBlurMaxRadius;
        }

        if (!isAutoRefresh)
        {
            _blurAnimationCts?.Cancel();
            QrBlurRadius = 0;
            IsAwaitingQrRefresh = false;
            IsQrRefreshTransitionActive = false;
            IsRefreshingQrCode = false;
            QrCodeBitmap = null;
            ShowQrSection = false;
        }

        // Cancelling the previous source ends its polling loop, so only one loop polls at a time.
        _pollCts?.Cancel();
        _pollCts?.Dispose();
        _pollCts = new CancellationTokenSource();
        var ct = _pollCts.Token;

        try
        {
            var (scene, imageData) = await ApiService.GenerateQrCodeAsync(ct);
            QrCodeBitmap = DecodeBase64Image(imageData);
            IsLoading = false;
            ShowQrSection = true;
            // On an auto-refresh the overlay flags stay set until the unblur finishes. A manual
            // load starts its fade without waiting.
            if (isAutoRefresh)
            {
                IsAwaitingQrRefresh = false;
                IsQrRefreshTransitionActive = true;
                IsRefreshingQrCode = true;
                await AnimateQrBlurToAsync(0);
                IsRefreshingQrCode = false;
                IsQrRefreshTransitionActive = false;
            }
            else
            {
                IsAwaitingQrRefresh = false;
                IsQrRefreshTransitionActive = false;
                IsRefreshingQrCode = false;
                _ = AnimateQrBlurToAsync(0);
            }
            // Polling is fire-and-forget and stops when its token is cancelled.
            StartExpiryCountdown();
            _ = StartPollingAsync(scene, ct);
        }
        catch (OperationCanceledException)
        {
            // A cancelled load was replaced by a newer one, so only IsLoading is cleared and the
            // other state is left to that load.
            IsLoading = false;
        }
        catch
        {
            // This also catches errors from decoding the image. A failed auto-refresh goes
            // straight to the final error path, whatever the failure count.
            IsLoading = false;
            IsAwaitingQrRefresh = false;
            IsQrRefreshTransitionActive = false;
            IsRefreshingQrCode = false;
            if (isAutoRefresh)
            {
                await FinishGetInfoFailureAsync();
            }
            else
            {
                ShowQrSection = false;
                ErrorText = _localization.GetString("Login.Error.LoadFailed");
            }
        }
    }

    private async Task StartPollingAsync(string scene, CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            try
            {
                // The delay comes first, so the first poll runs 3 s after the QR appears. Any
                // status other than "CONFIRMED" with a token keeps the loop going.
                await Task.Delay(3000, ct);
                var (status, token) = await ApiService.PollLoginStatusAsync(scene, ct);

                if (status == "CONFIRMED" && token is not null)
                {
                    StopExpiryCountdown();
                    // Once login is confirmed, polling for this QR ends. The user-info request
                    // gets no token, so this cancel does not abort it.
                    _pollCts?.Cancel();

                    try
                    {
                        var userInfo = await ApiService.GetUserInfoAsync(token);
                        await Dispatcher.UIThread.InvokeAsync(() =>
                            OnLoginSucceeded?.Invoke(token, userInfo));
                        return;
                    }
                    catch (ApiResponseException)
                    {
                        // An ApiResponseException returns the screen to its initial state without
                        // an error message.
                        await ResetToLoginAsync();
                        return;
                    }
                    catch
                    {
                        await HandleGetInfoFailureAsync();
                        return;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch
            {
                // Transient poll error — continue
            }
        }
    }

    private async Task ResetToLoginAsync()
    {
        // Everything is reset on the UI thread because this is called from the background polling
        // continuation.
        await Dispatcher.UIThread.InvokeAsync(() =>
        {
            StopExpiryCountdown();
            _pollCts?.Cancel();
            _blurAnimationCts?.Cancel();
            _getInfoFailureCount = 0;
            IsLoading = false;
            ShowQrSection = false;
            QrCodeBitmap = null;
            QrProgressFraction = 1.0;
            QrBlurRadius = 0;
            ErrorText = null;
            IsAwaitingQrRefresh = false;
            IsQrRefreshTransitionActive = false;
            IsRefreshingQrCode = false;
        });
    }

    /// <summary>
    /// For example, on the first failure the count becomes 1, which is not above 2, so the image
    /// blurs to the maximum and then IsAwaitingQrRefresh enables RefreshQrCode. On the third
    /// failure the count becomes 3, which calls FinishGetInfoFailureAsync.
    /// </summary>
    private async Task HandleGetInfoFailureAsync()
    {
        _getInfoFailureCount++;
        if (_getInfoFailureCount > MaxGetInfoFailures)
        {
            await FinishGetInfoFailureAsync();
            return;
        }

        await Dispatcher.UIThread.InvokeAsync(() =>
        {
            ErrorText = null;
            IsLoading = false;
            IsAwaitingQrRefresh = false;
            IsQrRefreshTransitionActive = true;
            IsRefreshingQrCode = false;
        });

        await AnimateQrBlurToAsync(QrBlurMaxRadius);

        await Dispatcher.UIThread.InvokeAsync(() =>
        {
            IsAwaitingQrRefresh = true;
            IsRefreshingQrCode = false;
            IsQrRefreshTransitionActive = false;
        });
    }

    /// <summary>
    /// Shows the error, resets the count, clears the blur and raises OnQrExpired. The QR section
    /// and bitmap stay visible.
    /// </summary>
    private async Task FinishGetInfoFailureAsync()
    {
        await Dispatcher.UIThread.InvokeAsync(() =>
        {
            IsLoading = false;
            IsAwaitingQrRefresh = false;
            IsQrRefreshTransitionActive = false;
            IsRefreshingQrCode = false;
            ErrorText = _localization.GetString("Login.Error.GetInfoFailed");
            _getInfoFailureCount = 0;
            _ = AnimateQrBlurToAsync(0);
            OnQrExpired?.Invoke();
        });
    }

    private async Task AnimateQrBlurToAsync(double targetRadius)
    {
        // Cancelling the running animation makes the new one start from whatever radius the old
        // one reached.
        _blurAnimationCts?.Cancel();
        _blurAnimationCts?.Dispose();
        _blurAnimationCts = new CancellationTokenSource();
        var ct = _blurAnimationCts.Token;
        var startRadius = QrBlurRadius;
        // Max(1, …) ensures there is at least one step if the frame time ever exceeds the
        // duration.
        var steps = Math.Max(1, QrBlurAnimationMs / QrBlurFrameMs);

        try
        {
            for (var i = 1; i <= steps; i++)
            {
                ct.ThrowIfCancellationRequested();
                // Ease-out cubic.
                var progress = i / (double)steps;
                var eased = 1 - Math.Pow(1 - progress, 3);
                // For example, animating from 7 to 0: at step 1, progress is 1/15, eased is 1 −
                // (14/15)³ ≈ 0.187, and radius ≈ 5.69.
                var radius = startRadius + (targetRadius - startRadius) * eased;

                await Dispatcher.UIThread.InvokeAsync(() => QrBlurRadius = radius);
                await Task.Delay(QrBlurFrameMs, ct);
            }

            // Sets the exact target once the loop has finished.
            await Dispatcher.UIThread.InvokeAsync(() => QrBlurRadius = targetRadius);
        }
        catch (OperationCanceledException)
        {
            // Superseded by another animation.
        }
    }

    /// <summary>
    /// For example, 15 s after the start the fraction is 1 − 15/60 = 0.75. At 60 s it reaches 0,
    /// which stops the timer, cancels polling, clears the blur and raises OnQrExpired.
    /// </summary>
    private void StartExpiryCountdown()
    {
        // Stopping the old timer first prevents two timers from draining the same bar.
        _expiryTimer?.Stop();
        _qrStartTime = DateTime.UtcNow;
        QrProgressFraction = 1.0;

        // A DispatcherTimer runs its ticks on the UI thread, so the handler can set properties
        // directly.
        _expiryTimer = new DispatcherTimer
        {
            Interval = TimeSpan.FromMilliseconds(16) // ~60fps for smooth drain
        };
        _expiryTimer.Tick += (_, _) =>
        {
            var elapsed = (DateTime.UtcNow - _qrStartTime).TotalSeconds;
            var fraction = Math.Max(0, 1.0 - elapsed / QrExpirySeconds);
            QrProgressFraction = fraction;

            if (fraction <= 0)
            {
                StopExpiryCountdown();
                _pollCts?.Cancel();
                IsAwaitingQrRefresh = false;
                IsQrRefreshTransitionActive = false;
                IsRefreshingQrCode = false;
                _ = AnimateQrBlurToAsync(0);
                OnQrExpired?.Invoke();
            }
        };
        _expiryTimer.Start();
    }

    private void StopExpiryCountdown()
    {
        _expiryTimer?.Stop();
        // Clearing the field makes later stop calls no-ops.
        _expiryTimer = null;
    }

    private static Bitmap? DecodeBase64Image(string imageData)
    {
        // Strip data URL prefix (e.g. "data:image/png;base64,...")
        var base64 = imageData;
        // Only the text after the first comma is decoded. Input without a comma is decoded whole,
        // and invalid base64 throws to LoadQrCodeAsync's handler.
        var commaIdx = imageData.IndexOf(',');
        if (commaIdx >= 0)
            base64 = imageData[(commaIdx + 1)..];

        var bytes = Convert.FromBase64String(base64);
        using var ms = new MemoryStream(bytes);
        return new Bitmap(ms);
    }
}
