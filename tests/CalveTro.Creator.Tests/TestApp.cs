using Avalonia;
using Avalonia.Headless;
using CalveTro.Creator;
using CalveTro.Creator.ViewModels;
using CalveTro.Creator.Views;
using CalveTro.Shared.Services;
using SkiaSharp;

[assembly: AvaloniaTestApplication(typeof(CalveTro.Creator.Tests.TestApp))]
// One application for the run, as in the app itself: the localization service keeps its dictionaries.
[assembly: AvaloniaTestIsolation(AvaloniaTestIsolationLevel.PerAssembly)]
// The tests share the signed-in token file and the app's static stores.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalveTro.Creator.Tests;

/// <summary>
/// Starts the app headless with its own App.axaml, and the replacement server on a free loopback
/// port; the API and CDN clients are pointed at that server.
/// </summary>
public static class TestApp
{
    private static readonly Lazy<string> ServerAddress = new(() =>
    {
        AppDataPaths.Initialize(Path.Combine(Path.GetTempPath(), "calvetro-tests-" + Environment.ProcessId));
        var app = CalveTroApi.ApiServer.Start("http://127.0.0.1:0");
        return app.Urls.First().TrimEnd('/');
    });

    public static AppBuilder BuildAvaloniaApp()
    {
        Configure();
        return AppBuilder.Configure<App>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });
    }

    public static string Address => ServerAddress.Value;

    /// <summary>Points the clients at the test server; the app's start-up reads appsettings.json first.</summary>
    public static void Configure()
    {
        ApiService.Configure(Address + "/api/");
        CdnService.Configure(Address + "/cdn/");
    }

    /// <summary>A logo as the app's picker encodes it.</summary>
    public static PickedLogo Image(SKColor color, bool square = true)
    {
        using var bitmap = new SKBitmap(64, 48);
        bitmap.Erase(color);
        return ImagePicker.ToWebp(bitmap, square);
    }

    /// <summary>Signs in through the QR flow, playing the phone for the user; stores and returns the token.</summary>
    public static async Task<string> SignInAsync(string user = "creator")
    {
        Configure();
        var (scene, _) = await ApiService.GenerateQrCodeAsync(CancellationToken.None);
        using var http = new HttpClient();
        (await http.PostAsync($"{Address}/api/auth/qr/{scene}/confirm?user={user}", null)).EnsureSuccessStatusCode();
        var (_, token) = await ApiService.PollLoginStatusAsync(scene, CancellationToken.None);
        TokenStore.Save(token!);
        return token!;
    }
}
