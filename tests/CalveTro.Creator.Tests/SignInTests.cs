/*
 * Exercises the creator app's QR sign-in against the test server that TestApp starts: a test
 * starts the login, posts a confirmation as the phone would, then waits for the view model to
 * react. App's private members are reached by reflection so the window and the session restore run
 * with the callbacks the app wires itself. Tests that repoint ApiService or change proxy settings
 * put the shared configuration back before they finish, since every test runs one after another
 * against the same static stores.
 */
using System.Reflection;
using Avalonia;
using Avalonia.Headless.XUnit;
using CalveTro.Creator.Services;
using CalveTro.Creator.ViewModels;
using CalveTro.Creator.Views;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.Tests;

public class SignInTests
{
    /// <summary>
    /// Posts to the server's confirm route for the latest QR scene under the given user name, so a
    /// test need not know which scene the view model asked for; a non-success status throws and
    /// fails the test.
    /// </summary>
    private static async Task ConfirmLatestAsync(string user)
    {
        using var http = new HttpClient();
        (await http.PostAsync($"{TestApp.Address}/api/auth/qr/latest/confirm?user={user}", null)).EnsureSuccessStatusCode();
    }

    [AvaloniaFact]
    public async Task QrLoginHandsTheConfirmedUserAndTokenOn()
    {
        TestApp.Configure();
        var vm = new LoginWindowViewModel();
        (string Token, UserInfo User)? signedIn = null;
        vm.OnLoginSucceeded = (token, user) => signedIn = (token, user);

        // The command must have fetched and shown a QR code before the confirmation is posted, or
        // there is no scene for it to confirm.
        await vm.LoginCommand.ExecuteAsync(null);
        Assert.True(vm.ShowQrSection);
        Assert.NotNull(vm.QrCodeBitmap);
        await ConfirmLatestAsync("creator");

        Assert.True(await TestWait.UntilAsync(() => signedIn is not null));
        Assert.Equal("creator", signedIn!.Value.User.UserName);
        Assert.True(signedIn.Value.User.CanUseCreatorTool);
        // The handed-on token is checked against the server itself, so the test shows it is a live
        // session.
        Assert.Equal("creator", (await ApiService.GetUserInfoAsync(signedIn.Value.Token))!.UserName);
    }

    [AvaloniaFact]
    public async Task ReaderWithoutCreatorAccessIsRefusedAndNoTokenIsStored()
    {
        TestApp.Configure();
        // Cleared first so that a null from Load at the end shows the refused sign-in stored
        // nothing, rather than that no earlier token existed.
        TokenStore.Clear();
        // The app's own login window, with the callback App wires to it.
        var buildLoginWindow = typeof(App).GetMethod("BuildLoginWindow", BindingFlags.NonPublic | BindingFlags.Instance)!;
        var window = (LoginWindow)buildLoginWindow.Invoke(Application.Current, null)!;
        var vm = (LoginWindowViewModel)window.DataContext!;

        await vm.LoginCommand.ExecuteAsync(null);
        await ConfirmLatestAsync("reader");

        Assert.True(await TestWait.UntilAsync(() => vm.HasError));
        Assert.Equal(LocalizationService.Instance.GetString("Login.Error.CreatorAccessRequired"), vm.ErrorText);
        Assert.Null(TokenStore.Load());
    }

    [AvaloniaFact]
    public async Task SessionRestoreWithARefusedTokenClearsIt()
    {
        TestApp.Configure();
        TokenStore.Save("not-a-session");
        var buildLoginWindow = typeof(App).GetMethod("BuildLoginWindow", BindingFlags.NonPublic | BindingFlags.Instance)!;
        var restore = typeof(App).GetMethod("TryRestoreSessionAsync", BindingFlags.NonPublic | BindingFlags.Instance)!;
        var window = buildLoginWindow.Invoke(Application.Current, null);

        // The restore takes the token and the login window; its Task is awaited so the store is
        // read only after the restore has finished.
        await (Task)restore.Invoke(Application.Current, ["not-a-session", window])!;

        Assert.Null(TokenStore.Load());
    }

    [AvaloniaFact]
    public async Task QrLoadFailureShowsLoadFailed()
    {
        // Points the client at a loopback address where the QR request is expected to fail; the
        // finally block repoints it at the test server for later tests.
        ApiService.Configure("http://127.0.0.1:9/api/");
        try
        {
            var vm = new LoginWindowViewModel();
            await vm.LoginCommand.ExecuteAsync(null);
            Assert.False(vm.ShowQrSection);
            Assert.Equal(LocalizationService.Instance.GetString("Login.Error.LoadFailed"), vm.ErrorText);
        }
        finally
        {
            TestApp.Configure();
        }
    }

    [AvaloniaFact]
    public async Task ProxyPanelSavesNormalisedSettingsThatSurviveANewWindow()
    {
        var vm = new LoginWindowViewModel();
        vm.ToggleProxyPanelCommand.Execute(null);
        vm.IsProxyHttp = true;
        vm.ProxyHost = "  proxy.local  ";
        // 99999 is above the highest port, 65535, and the assertions expect it replaced by 8080
        // while the host loses its surrounding spaces.
        vm.ProxyPort = "99999";
        // Not awaited yet: the assertions below check state the command sets before its first
        // await.
        var save = vm.SaveProxySettingsCommand.ExecuteAsync(null);
        Assert.True(vm.ProxySaved);
        Assert.Equal("proxy.local", vm.ProxyHost);
        Assert.Equal("8080", vm.ProxyPort);

        // A fresh view model reads the settings back from the store, which is what surviving a new
        // window means here.
        var reopened = new LoginWindowViewModel();
        Assert.True(reopened.IsProxyHttp);
        Assert.Equal("proxy.local", reopened.ProxyHost);

        // Resets both the stored proxy and the client's proxy so later tests are not sent through
        // the made-up proxy.
        ProxySettingsStore.Save(new ProxySettings());
        ApiService.ConfigureProxy(new ProxySettings());
        await save;
    }
}
