/*
 * Checks the main window shell: page navigation, saving and discarding options, logout, consent,
 * the about page, download history and notifications that stay open while hovered. Most tests
 * build MainWindowViewModel with a null token and a fixed creator user, so they need no sign-in.
 * Options are checked by loading LanguageSettingsStore and ProxySettingsStore back after a save.
 * Culture changes are applied through the UI dispatcher, so tests flush it at background priority
 * before reading the current culture.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Notifications;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Threading;
using Avalonia.VisualTree;
using CalveTro.Creator.Services;
using CalveTro.Creator.ViewModels;
using CalveTro.Creator.Views;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.Tests;

public class ShellTests
{
    /// <summary>
    /// A record, so tests derive other users from it with with-expressions; it has the creator-tool
    /// and author flags set.
    /// </summary>
    private static readonly UserInfo Creator = new() { UserId = 1, UserName = "creator", NickName = "Creator", CanUseCreatorTool = true, IsAuthor = true };

    [AvaloniaFact]
    public async Task NavigationShowsOnePageAndProjectsLoadsTheAuthorsProjects()
    {
        var token = await TestApp.SignInAsync();
        var vm = new MainWindowViewModel(token, Creator);
        Assert.True(vm.IsAccountsPage);

        // Index 1 is the projects page and index 5 the options page, and only one page flag is
        // true at a time.
        vm.SelectedNavIndex = 1;
        Assert.True(vm.IsProjectsPage);
        Assert.False(vm.IsAccountsPage);
        // Showing the projects page starts loading the author's projects.
        Assert.True(await TestWait.UntilAsync(() => vm.ProjectListPage.Projects.Count > 0));

        vm.SelectedNavIndex = 5;
        Assert.True(vm.IsOptionsPage);
        Assert.False(vm.IsProjectsPage);
    }

    [AvaloniaFact]
    public async Task OptionsSaveStoresLanguageAndNormalisedProxyAndDiscardRestores()
    {
        var vm = new MainWindowViewModel(null, Creator);
        vm.SelectedLanguage = LocalizationService.Instance.SupportedLanguages.First(l => l.Code == "zh-CN");
        vm.IsProxySocks5 = true;
        // The host is trimmed on save, and port "0" is stored as 8080.
        vm.ProxyHost = " socks.local ";
        vm.ProxyPort = "0";
        Assert.True(vm.HasUnsavedChanges);

        vm.SaveProxySettingsCommand.Execute(null);
        Assert.False(vm.HasUnsavedChanges);
        Assert.Equal("zh-CN", LanguageSettingsStore.Load()!.LanguageCode);
        Assert.Equal(new ProxySettings { Type = ProxyType.Socks5, Host = "socks.local", Port = 8080 }, ProxySettingsStore.Load());
        // Running an empty action at background priority lets the queued culture change finish
        // first.
        await Dispatcher.UIThread.InvokeAsync(() => { }, DispatcherPriority.Background);
        Assert.Equal("zh-CN", LocalizationService.Instance.CurrentCulture.Name);

        vm.ProxyHost = "other.local";
        // Discarding restores the last saved values, not defaults.
        vm.CancelOptionsChangesCommand.Execute(null);
        Assert.Equal("socks.local", vm.ProxyHost);
        Assert.False(vm.HasUnsavedChanges);

        vm.SelectedLanguage = LocalizationService.Instance.SupportedLanguages.First(l => l.Code == "en-US");
        vm.IsProxyNone = true;
        vm.SaveProxySettingsCommand.Execute(null);
        await Dispatcher.UIThread.InvokeAsync(() => { }, DispatcherPriority.Background);
        // The proxy in ApiService is reset so later tests connect without one.
        ApiService.ConfigureProxy(new ProxySettings());
        Assert.Equal("en-US", LocalizationService.Instance.CurrentCulture.Name);
    }

    [AvaloniaFact]
    public void LogoutFromTheAccountsPageReachesTheHost()
    {
        var vm = new MainWindowViewModel(null, Creator);
        var loggedOut = false;
        vm.OnLogoutRequested = () => loggedOut = true;

        Assert.Equal("Creator", vm.AccountsPage.NickName);
        vm.AccountsPage.LogoutCommand.Execute(null);

        Assert.True(loggedOut);
    }

    [AvaloniaFact]
    public void AboutWithoutAFeedShowsTheChangelogAndNoUpdateAction()
    {
        // An UpdateService with no feed reports NotConfigured, so the primary update action is
        // disabled.
        var vm = new AboutPageViewModel(new UpdateService());

        Assert.Equal(AppUpdateState.NotConfigured, vm.UpdateService.State);
        Assert.False(vm.CanUsePrimaryAction);
        Assert.True(vm.HasChangelog);
        Assert.StartsWith("http", Shared.Services.LegalDocumentLinks.UserAgreementUrl);
    }

    [AvaloniaFact]
    public void ConsentIsAskedOncePerUser()
    {
        // Consent is stored per UserId: agreeing hides it for user 42 only, and user 43 is still
        // asked.
        var user = Creator with { UserId = 42, UserName = "consent-user" };
        var first = new MainWindowViewModel(null, user);
        Assert.True(first.IsConsentDialogVisible);

        first.ConsentDialog.AgreeCommand.Execute(null);

        Assert.False(first.IsConsentDialogVisible);
        Assert.False(new MainWindowViewModel(null, user).IsConsentDialogVisible);
        Assert.True(new MainWindowViewModel(null, user with { UserId = 43 }).IsConsentDialogVisible);
    }

    [AvaloniaFact]
    public async Task DownloadHistoryRecordsADownloadAndTheWindowShowsItsButton()
    {
        TestApp.Configure();
        var downloads = new DownloadService();
        // The DownloadService is passed in so the test can start downloads, and the history button
        // stays hidden until one exists.
        var window = new MainWindow { DataContext = new MainWindowViewModel(null, Creator, downloads) };
        window.Show();
        var button = window.FindControl<Button>("DownloadHistoryButton")!;
        Assert.False(button.IsVisible);

        var path = Path.Combine(Path.GetTempPath(), $"legal-{Guid.NewGuid():N}.html");
        DownloadItem? completed = null;
        downloads.DownloadCompleted += item => completed = item;
        downloads.StartDownload(Shared.Services.LegalDocumentLinks.UserAgreementUrl, path);
        // The button shows as soon as a download starts, before it completes.
        Assert.True(button.IsVisible);
        Assert.True(await TestWait.UntilAsync(() => completed is not null));
        Assert.True(completed!.IsCompleted);
        Assert.Contains("User Agreement", await File.ReadAllTextAsync(path));

        // Deleting the file marks the item missing, and clearing finished items empties the
        // history.
        downloads.DeleteFileCommand.Execute(completed);
        Assert.True(completed.IsFileMissing);
        downloads.ClearFinishedCommand.Execute(null);
        Assert.False(downloads.HasItems);
        window.Close();
    }

    [AvaloniaFact]
    public async Task AFailedDownloadIsReported()
    {
        TestApp.Configure();
        var downloads = new DownloadService();
        DownloadItem? failed = null;
        downloads.DownloadFailed += item => failed = item;

        // A CDN path that does not exist makes the download fail, after which the active count
        // drops back to zero.
        downloads.StartDownload(CdnService.Resolve("no/such/file.zip")!, Path.Combine(Path.GetTempPath(), "missing.zip"));

        Assert.True(await TestWait.UntilAsync(() => failed is not null));
        Assert.True(failed!.HasError);
        Assert.Equal(0, downloads.ActiveCount);
    }

    [AvaloniaFact]
    public async Task NotificationCardsStayOpenWhileHoveredAndCloseAfterwards()
    {
        var window = new Window { Width = 800, Height = 600 };
        window.Show();
        var manager = new HoverAwareWindowNotificationManager(window) { MaxItems = 5, Position = NotificationPosition.BottomRight };
        await Dispatcher.UIThread.InvokeAsync(() => { }, DispatcherPriority.Background);

        // The card would expire after 400 ms; after hovering it from 200 ms, it is still open at
        // about 1100 ms.
        manager.Show(new Notification("Title", "Body"), NotificationType.Information, TimeSpan.FromMilliseconds(400));
        await Task.Delay(200);
        var card = window.GetVisualDescendants().OfType<NotificationCard>().Single();
        var centre = card.TranslatePoint(new Point(card.Bounds.Width / 2, card.Bounds.Height / 2), window)!.Value;
        window.MouseMove(centre);
        await Task.Delay(900);
        Assert.False(card.IsClosed);

        // Moving the pointer away lets the card close within the wait's limit of 3.
        window.MouseMove(new Point(5, 5));
        Assert.True(await TestWait.UntilAsync(() => card.IsClosed, 3));
        window.Close();
    }
}
