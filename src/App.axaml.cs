/*
 * Starts the desktop app. It builds layered configuration, applies the API, CDN and proxy
 * settings, sets the startup culture, then opens a login window. A stored token is checked in the
 * background. If the session is valid for a user with creator access, the main window replaces the
 * login window; otherwise the token is cleared. Login, session restore and logout all swap the
 * lifetime's MainWindow, which depends on _desktop, and _desktop is set only under a classic
 * desktop lifetime.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data.Core;
using Avalonia.Data.Core.Plugins;
using Avalonia.Markup.Xaml;
using Avalonia.Platform.Storage;
using Velopack.Locators;
using CalveTro.Creator.Services;
using CalveTro.Creator.ViewModels;
using CalveTro.Creator.Views;
using CalveTro.Shared.Services;
using Microsoft.Extensions.Configuration;
using CalveTro.Shared.Models;

namespace CalveTro.Creator;

public class App : Application
{
    /// <summary>
    /// Dereferenced with ! by the window-swapping code, which runs only after it has been set
    /// during startup.
    /// </summary>
    private IClassicDesktopStyleApplicationLifetime? _desktop;
    private bool _isDev;
    /// <summary>
    /// Kept so the main window can read Updates:FeedUrl after login.
    /// </summary>
    private IConfigurationRoot? _config;

    public override void Initialize()
    {
        AvaloniaXamlLoader.Load(this);
    }

    public override void OnFrameworkInitializationCompleted()
    {
        GlobalInputBehaviors.Register();
        Program.ActivateRequested += OnActivateRequested;
        _isDev = IsDevelopmentEnvironment();

        var env = _isDev ? "Development" : "Production";
        // Later sources override earlier ones, so CALVETRO_-prefixed environment variables beat both
        // JSON files. The prefix is stripped, so CALVETRO_ApiBaseUrl sets ApiBaseUrl.
        var config = new ConfigurationBuilder()
            .SetBasePath(AppContext.BaseDirectory)
            .AddJsonFile("appsettings.json", optional: true)
            .AddJsonFile($"appsettings.{env}.json", optional: true)
            .AddEnvironmentVariables("CALVETRO_")
            .Build();

        _config = config;

        var apiBaseUrl = config["ApiBaseUrl"];
        // A missing or empty value leaves the service's existing base URL in place; the same
        // applies to the CDN and upload template settings below.
        if (!string.IsNullOrEmpty(apiBaseUrl))
        {
            ApiService.Configure(apiBaseUrl);
        }

        var cdnBaseUrl = config["CdnBaseUrl"];
        if (!string.IsNullOrEmpty(cdnBaseUrl))
        {
            CdnService.Configure(cdnBaseUrl);
        }

        var releaseUploadPathTemplate = config["ReleaseUploadPathTemplate"];
        if (!string.IsNullOrEmpty(releaseUploadPathTemplate))
        {
            ApiService.ConfigureReleaseUploadPathTemplate(releaseUploadPathTemplate);
        }

        // Proxy settings come from their own store, not from the layered configuration.
        ApiService.ConfigureProxy(ProxySettingsStore.Load());

        LocalizationService.Instance.ApplyCulture(LocalizationService.Instance.ResolveStartupCulture());

        if (ApplicationLifetime is IClassicDesktopStyleApplicationLifetime desktop)
        {
            _desktop = desktop;
            var existingToken = TokenStore.Load();

            if (existingToken != null)
            {
                // Show the login window while the stored session is checked.
                var loginWindow = BuildLoginWindow();
                desktop.MainWindow = loginWindow;
                loginWindow.Show();

                // Check token validity in background; if still valid, navigate to MainWindow.
                _ = TryRestoreSessionAsync(existingToken, loginWindow);
            }
            else
            {
                // No stored token — the login window becomes the main window.
                var loginWindow = BuildLoginWindow();
                // Not shown here, because the desktop lifetime shows MainWindow when it starts.
                desktop.MainWindow = loginWindow;
            }
        }

        base.OnFrameworkInitializationCompleted();
    }

    private void OnActivateRequested()
    {
        // Executed on the UI thread via the dispatcher.
        Avalonia.Threading.Dispatcher.UIThread.Post(() =>
        {
            var window = _desktop?.MainWindow;
            if (window is null)
                return;

            // A minimized window is restored first so that activation brings it into view.
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;

            window.Show();
            window.Activate();
            // Switching Topmost on and then off raises the window to the front without leaving it
            // pinned above other windows.
            window.Topmost = true;
            window.Topmost = false;
        });
    }

    private static bool IsDevelopmentEnvironment()
    {
        // CALVETRO_ENVIRONMENT takes precedence over DOTNET_ENVIRONMENT. Only "Development", in any
        // case, counts as development.
        var environment = Environment.GetEnvironmentVariable("CALVETRO_ENVIRONMENT")
            ?? Environment.GetEnvironmentVariable("DOTNET_ENVIRONMENT");

        // A whitespace-only value counts as unset and falls through to the installed-version
        // check.
        if (!string.IsNullOrWhiteSpace(environment))
        {
            return string.Equals(environment, "Development", StringComparison.OrdinalIgnoreCase);
        }

        // With no environment variable set, an installed prerelease counts as development; any
        // exception from the locator yields production.
        try
        {
            return VelopackLocator.Current.CurrentlyInstalledVersion?.IsPrerelease == true;
        }
        catch
        {
            return false;
        }
    }

    private LoginWindow BuildLoginWindow()
    {
        var loginViewModel = new LoginWindowViewModel();
        var loginWindow = new LoginWindow { DataContext = loginViewModel };

        // A user without creator access has any stored token cleared and stays on this login
        // window with a notice.
        loginViewModel.OnLoginSucceeded = (token, userInfo) =>
        {
            if (!CanUseCreatorTool(userInfo))
            {
                TokenStore.Clear();
                loginViewModel.ShowCreatorAccessRequired();
                return;
            }

            if (token != null)
            {
                TokenStore.Save(token);
            }
            ShowMainWindow(token, userInfo, loginWindow);
        };

        return loginWindow;
    }

    /// <summary>
    /// Any exception, whether from the API call or the dispatcher calls, clears the stored token
    /// and leaves the login window open for a fresh sign-in.
    /// </summary>
    private async Task TryRestoreSessionAsync(string token, LoginWindow loginWindow)
    {
        try
        {
            var userInfo = await ApiService.GetUserInfoAsync(token);
            if (!CanUseCreatorTool(userInfo))
            {
                TokenStore.Clear();
                await Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(() =>
                {
                    if (loginWindow.DataContext is LoginWindowViewModel loginViewModel)
                    {
                        loginViewModel.ShowCreatorAccessRequired();
                    }
                });
                return;
            }
            // userInfo is non-null here because CanUseCreatorTool returned true, which requires a
            // non-null value.
            await Avalonia.Threading.Dispatcher.UIThread.InvokeAsync(() =>
                ShowMainWindow(token, userInfo!, loginWindow));
        }
        catch
        {
            TokenStore.Clear();
        }
    }

    private static bool CanUseCreatorTool(UserInfo? userInfo)
    {
        // A null user, or a null or false flag, denies access.
        return userInfo?.CanUseCreatorTool == true;
    }

    private void ShowMainWindow(string token, UserInfo userInfo, LoginWindow loginWindow)
    {
        var updateService = new UpdateService(_config?["Updates:FeedUrl"], LocalizationService.Instance);
        var mainViewModel = new MainWindowViewModel(token, userInfo, new DownloadService(), LocalizationService.Instance, updateService);
        var mainWindow = new MainWindow { DataContext = mainViewModel };

        // The new login window is assigned and shown before the main window closes, so a window
        // stays open throughout the swap.
        mainViewModel.OnLogoutRequested = () =>
        {
            TokenStore.Clear();
            var newLoginWindow = BuildLoginWindow();
            _desktop!.MainWindow = newLoginWindow;
            newLoginWindow.Show();
            mainWindow.Close();
        };

        // The feed URL passed to the update service is null when configuration lacks
        // Updates:FeedUrl.
        mainViewModel.StartUpdateCheckOnStartup();
        // MainWindow is reassigned before the login window closes, matching the order used at
        // logout.
        _desktop!.MainWindow = mainWindow;
        mainWindow.Show();
        loginWindow.Close();
    }
}
