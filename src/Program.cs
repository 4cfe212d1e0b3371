using System;
using System.IO;
using System.Threading;
using Avalonia;
using Avalonia.Svg.Skia;
using Velopack;
using Velopack.Locators;
using CalveTro.Shared.Services;

namespace CalveTro.Creator;

internal sealed class Program
{
    private const string SingleInstanceMutexName = @"Global\CalveTro.Creator.SingleInstance";
    private const string ActivateEventName = @"Global\CalveTro.Creator.ActivateRequest";

    // Keep references to native sync handles for the process lifetime; without them
    // the handles would be GC'd and the single-instance mutex invalidated.
    private static Mutex? s_singleInstanceMutex;
    private static EventWaitHandle? s_activateEvent;

    /// <summary>
    /// Raised when a second instance asks this instance to activate itself.
    /// </summary>
    public static event Action? ActivateRequested;

    [STAThread]
    public static void Main(string[] args)
    {
        // Velopack's hook handles install/update/uninstall lifecycle events.
        VelopackApp.Build().Run();

        // Checked before the data folder is chosen and before Avalonia starts, so a second copy
        // touches neither.
        if (!AcquireSingleInstanceLock())
        {
            // Another instance is already running: ask it to come to the front,
            // then exit this process without ever starting Avalonia.
            NotifyRunningInstance();
            return;
        }

        StartActivateListener();

        InitializeAppDataRoot();

        BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
    }

    private static bool AcquireSingleInstanceLock()
    {
        s_singleInstanceMutex = new Mutex(initiallyOwned: true, SingleInstanceMutexName, out bool createdNew);
        if (createdNew)
            return true;

        // When createdNew is false another process holds the name, so this handle owns nothing and
        // is not kept.
        s_singleInstanceMutex.Dispose();
        s_singleInstanceMutex = null;
        return false;
    }

    private static void NotifyRunningInstance()
    {
        // Named wait handles exist only on Windows; elsewhere the second copy just exits.
        if (!OperatingSystem.IsWindows()) return;
        try
        {
            using var evt = EventWaitHandle.OpenExisting(ActivateEventName);
            evt.Set();
        }
        catch (WaitHandleCannotBeOpenedException)
        {
            // Mutex was held but the activate event hasn't been created yet (or
            // OpenExisting raced). Nothing more we can do.
        }
    }

    private static void StartActivateListener()
    {
        if (!OperatingSystem.IsWindows()) return;
        // AutoReset releases one wait per Set, so each later launch raises ActivateRequested once.
        // The event exists only after the mutex is taken, so a launch in that gap finds no event
        // and simply exits.
        s_activateEvent = new EventWaitHandle(initialState: false, EventResetMode.AutoReset, ActivateEventName);

        var thread = new Thread(() =>
        {
            while (true)
            {
                s_activateEvent.WaitOne();
                // This runs on the listener thread, not the UI thread, so handlers must marshal
                // any UI work themselves.
                ActivateRequested?.Invoke();
            }
        })
        {
            // Background, so the endless wait loop never keeps the process alive after the
            // Avalonia lifetime ends.
            IsBackground = true,
            Name = "SingleInstanceActivateListener",
        };
        thread.Start();
    }

    private static void InitializeAppDataRoot()
    {
        string? dataDir = null;
        try
        {
            IVelopackLocator loc = VelopackLocator.Current;
            if (loc.IsPortable && !string.IsNullOrEmpty(loc.RootAppDir))
            {
                // Portable layout: data lives in <AppDir>/data/.
                dataDir = Path.Combine(loc.RootAppDir, "data");
            }
        }
        catch
        {
            // Fall through to the LocalApplicationData fallback.
        }

        // Used when the install is not portable, RootAppDir is empty, or the locator throws.
        AppDataPaths.Initialize(dataDir ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CalveTro.Creator"));
    }

    public static AppBuilder BuildAvaloniaApp()
    {
        // Touch the SVG image extension assembly so its module initializer runs and registers
        // the `svg` URI scheme used by our XAML SVG asset references.
        GC.KeepAlive(typeof(SvgImageExtension).Assembly);
        return AppBuilder.Configure<App>()
            .UsePlatformDetect()
            .WithInterFont()
            .LogToTrace();
    }
}
