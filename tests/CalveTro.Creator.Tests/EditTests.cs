using Avalonia.Controls.Notifications;
using Avalonia.Headless.XUnit;
using CalveTro.Creator.ViewModels;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;
using SkiaSharp;

namespace CalveTro.Creator.Tests;

public class EditTests
{
    private static readonly UserInfo Creator = new() { UserId = 1, UserName = "creator", NickName = "Creator", CanUseCreatorTool = true };

    /// <summary>The main window's view model with the project opened from its list row.</summary>
    private static async Task<MainWindowViewModel> OpenAsync(string token, Project project)
    {
        var main = new MainWindowViewModel(token, Creator);
        main.ProjectListPage.SearchText = project.Name;
        Assert.True(await TestWait.UntilAsync(() => main.ProjectListPage.Projects.Count == 1));
        main.ProjectListPage.Projects[0].OpenCommand.Execute(null);
        Assert.True(await TestWait.UntilAsync(() => main.ProjectEditPage.Project?.ProjectId == project.ProjectId && !main.ProjectEditPage.IsLoadingProjectDetail));
        return main;
    }

    private static ProjectEditPageViewModel Edit(MainWindowViewModel main) => main.ProjectEditPage;

    [AvaloniaFact]
    public async Task SavingSendsTheChangesAndTheListRowFollows()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync($"Edit {Guid.NewGuid():N}");
        var main = await OpenAsync(token, project);
        var vm = Edit(main);
        var notifications = new List<NotificationType>();
        main.ShowNotification = (_, _, type) => notifications.Add(type);
        Assert.False(vm.SaveCommand.CanExecute(null));

        vm.ProjectName = project.Name + " Renamed";
        vm.Summary = "New summary";
        vm.RepoUrl = "https://github.com/creator/renamed";
        vm.DescriptionEditSource = "# Heading\n\nSome **bold** text.";
        vm.SelectedLicense = vm.AvailableLicenses.Single(l => l.Id == "MIT");
        vm.SelectedRequiredTier = vm.AvailableRequiredTiers.Single(t => t.TierLevel == 2);
        await vm.SaveCommand.ExecuteAsync(null);

        Assert.Equal([NotificationType.Information], notifications);
        var stored = (await ApiService.GetProjectDetailAsync(token, project.ProjectId))!;
        Assert.Equal(project.Name + " Renamed", stored.Name);
        Assert.Equal("New summary", stored.Summary);
        Assert.Equal("https://github.com/creator/renamed", stored.RepoUrl);
        Assert.Contains("<strong>bold</strong>", stored.DescriptionHtml);
        Assert.Equal("MIT", stored.LicenseContent!.Type);
        Assert.Equal(2, stored.RequiredTierLevel);
        Assert.Equal(project.Name + " Renamed", main.ProjectListPage.Projects[0].Name);
        Assert.True(main.ProjectListPage.Projects[0].HasRequiredTier);
        Assert.False(vm.SaveCommand.CanExecute(null));

        var reopened = await OpenAsync(token, stored);
        Assert.Equal("New summary", Edit(reopened).Summary);
        Assert.Equal("MIT", Edit(reopened).SelectedLicense!.Id);
        Assert.False(Edit(reopened).SaveCommand.CanExecute(null));
    }

    [AvaloniaFact]
    public async Task ScreenshotsAddedAndDeletedReachTheServersImages()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync($"Shots {Guid.NewGuid():N}");
        var vm = Edit(await OpenAsync(token, project));
        vm.PickScreenshotsFunc = () => Task.FromResult<IReadOnlyList<PickedLogo>>([TestApp.Image(SKColors.Red, false), TestApp.Image(SKColors.Blue, false)]);
        vm.ActiveTab = 3;
        await vm.AddScreenshotCommand.ExecuteAsync(null);
        await vm.SaveCommand.ExecuteAsync(null);
        var path = $"calvetro/wow/addons/{project.ProjectId}/images/";
        var blue = await ApiService.DownloadByteArrayAsync(CdnService.Resolve(path + "2.webp")!);
        Assert.Equal(2, (await ApiService.GetProjectDetailAsync(token, project.ProjectId))!.Images);

        var reopened = Edit(await OpenAsync(token, project));
        reopened.ActiveTab = 3;
        Assert.True(await TestWait.UntilAsync(() => reopened.Screenshots.Count == 2 && reopened.Screenshots.All(s => s.ImageSource is not null)));
        reopened.OpenScreenshotViewer(reopened.Screenshots[1]);
        Assert.True(reopened.IsScreenshotViewerOpen);
        Assert.Equal(1, reopened.SelectedScreenshotIndex);
        reopened.Screenshots[0].DeleteCommand.Execute(null);
        await reopened.SaveCommand.ExecuteAsync(null);

        Assert.Equal(1, (await ApiService.GetProjectDetailAsync(token, project.ProjectId))!.Images);
        Assert.Equal(blue, await ApiService.DownloadByteArrayAsync(CdnService.Resolve(path + "1.webp")!));
        await Assert.ThrowsAsync<HttpRequestException>(() => ApiService.DownloadByteArrayAsync(CdnService.Resolve(path + "2.webp")!));
    }

    [AvaloniaFact]
    public async Task ALogoOnlyChangeUploadsNothingOverExistingScreenshots()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync($"Logo {Guid.NewGuid():N}");
        var vm = Edit(await OpenAsync(token, project));
        vm.PickScreenshotsFunc = () => Task.FromResult<IReadOnlyList<PickedLogo>>([TestApp.Image(SKColors.Green, false)]);
        vm.ActiveTab = 3;
        await vm.AddScreenshotCommand.ExecuteAsync(null);
        await vm.SaveCommand.ExecuteAsync(null);

        var reopened = Edit(await OpenAsync(token, project));
        reopened.PickLogoFunc = () => Task.FromResult<PickedLogo?>(TestApp.Image(SKColors.Yellow));
        await reopened.PickLogoCommand.ExecuteAsync(null);
        ApiNotification? saved = null;
        reopened.ShowApiNotification = n => saved = n;
        await reopened.SaveCommand.ExecuteAsync(null);

        Assert.NotEqual(NotificationType.Warning, saved!.Type);
        Assert.NotEmpty(await ApiService.DownloadByteArrayAsync(CdnService.Resolve($"calvetro/wow/addons/{project.ProjectId}/images/1.webp")!));
    }

    [AvaloniaFact]
    public async Task ADependencyFoundBySearchIsAddedOnceAndSurvivesASave()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync($"Deps {Guid.NewGuid():N}");
        var vm = Edit(await OpenAsync(token, project));
        vm.ActiveTab = 4;
        vm.OpenDependencySearchCommand.Execute(null);
        vm.DependencySearchText = "b";
        Assert.False(vm.QueryDependenciesCommand.CanExecute(null));
        vm.DependencySearchText = "tender lite";

        await vm.QueryDependenciesCommand.ExecuteAsync(null);
        var result = Assert.Single(vm.DependencySearchResults);
        Assert.Equal("Bar Tender Lite", result.Name);
        result.AddCommand.Execute(null);
        Assert.Single(vm.Dependencies);
        Assert.True(result.IsDependencyAdded);
        await vm.SaveCommand.ExecuteAsync(null);

        Assert.Equal("1025", (await ApiService.GetProjectDetailAsync(token, project.ProjectId))!.RequiredDependencies);
        var reopened = Edit(await OpenAsync(token, project));
        reopened.ActiveTab = 4;
        Assert.True(await TestWait.UntilAsync(() => reopened.Dependencies.Count == 1));
        Assert.Equal("Bar Tender Lite", reopened.Dependencies[0].Name);

        // Another project opened while the cards still load shows none of them.
        var other = (await ApiService.GetProjectDetailAsync(token, 1024))!;
        var again = Edit(await OpenAsync(token, project));
        again.ActiveTab = 4;
        again.LoadProject(other);
        again.ActiveTab = 4;
        Assert.False(await TestWait.UntilAsync(() => again.Dependencies.Count > 0, 2));
    }

    [AvaloniaFact]
    public async Task ReleasesAreListedDownloadedAndDeleted()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync($"Releases {Guid.NewGuid():N}");
        var release = await ReleaseTests.PublishAsync(project, token);
        var main = await OpenAsync(token, project);
        var vm = Edit(main);
        vm.ActiveTab = 5;
        // Reloaded while the first page is still on its way.
        vm.LoadProject(vm.Project!);
        vm.ActiveTab = 5;
        Assert.True(await TestWait.UntilAsync(() => vm.Releases.Count == 1));
        var row = vm.Releases[0];
        Assert.Equal("1.0.0", row.VersionName);

        // As the page's view does after its save dialog.
        var target = Path.Combine(Path.GetTempPath(), $"download-{Guid.NewGuid():N}.zip");
        vm.DownloadReleaseFunc = r => { vm.DownloadService!.StartDownload(CdnService.Resolve(r.UploadPath)!, target); return Task.CompletedTask; };
        row.DownloadCommand.Execute(null);
        Assert.True(await TestWait.UntilAsync(() => main.DownloadService.Items.Count == 1 && main.DownloadService.Items[0].IsCompleted));
        Assert.Equal(await ApiService.DownloadByteArrayAsync(CdnService.Resolve(release.UploadPath)!), await File.ReadAllBytesAsync(target));

        row.DeleteCommand.Execute(null);
        Assert.True(vm.IsReleaseDeleteDialogVisible);
        await vm.ConfirmDeleteReleaseCommand.ExecuteAsync(null);
        Assert.Empty(vm.Releases);
        Assert.Empty((await ApiService.GetAuthorProjectFilesAsync(token, project.ProjectId, 1, 10, "dateCreated", "desc")).Items);
    }

    [AvaloniaFact]
    public async Task NewReleaseAndEditReleaseOpenTheReleaseForm()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync($"Forms {Guid.NewGuid():N}");
        await ReleaseTests.PublishAsync(project, token);
        var main = await OpenAsync(token, project);
        var vm = Edit(main);

        vm.NewReleaseCommand.Execute(null);
        Assert.True(main.IsReleaseFormState);
        Assert.False(main.ReleaseFormPage.IsEditMode);
        main.ReleaseFormPage.CancelCommand.Execute(null);
        Assert.True(main.IsEditProjectState);

        Assert.True(await TestWait.UntilAsync(() => vm.Releases.Count == 1));
        vm.Releases[0].EditCommand.Execute(null);
        Assert.True(await TestWait.UntilAsync(() => main.IsReleaseFormState));
        Assert.True(main.ReleaseFormPage.IsEditMode);
        Assert.Equal("First", main.ReleaseFormPage.Changelog);

        // Leaving the editor before the release detail arrives keeps the form closed.
        main.ReleaseFormPage.CancelCommand.Execute(null);
        vm.Releases[0].EditCommand.Execute(null);
        vm.CancelCommand.Execute(null);
        Assert.False(await TestWait.UntilAsync(() => main.IsReleaseFormState, 2));
        Assert.True(main.IsProjectsState);
    }

    [AvaloniaFact]
    public async Task DeletingTheProjectNeedsItsExactNameAndReturnsToTheList()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync($"Doomed {Guid.NewGuid():N}");
        var main = await OpenAsync(token, project);
        var vm = Edit(main);

        vm.DeleteProjectCommand.Execute(null);
        Assert.True(vm.IsProjectDeleteIntroVisible);
        vm.RequestDeleteProjectConfirmationCommand.Execute(null);
        vm.ProjectDeleteConfirmationInput = project.Name.ToUpperInvariant();
        Assert.False(vm.ConfirmDeleteProjectCommand.CanExecute(null));
        vm.ProjectDeleteConfirmationInput = project.Name;
        await vm.ConfirmDeleteProjectCommand.ExecuteAsync(null);

        Assert.True(main.IsProjectsState);
        await Assert.ThrowsAsync<ApiResponseException>(() => ApiService.GetProjectDetailAsync(token, project.ProjectId));
    }

    [AvaloniaFact]
    public async Task ARestrictedProjectLocksItsNameImagesAndReleases()
    {
        var token = await TestApp.SignInAsync();
        var vm = Edit(await OpenAsync(token, new Project { ProjectId = 1024, Name = "Classic Quest Log" }));

        Assert.True(vm.IsRestrictedProject);
        Assert.False(vm.PickLogoCommand.CanExecute(null));
        Assert.False(vm.AddScreenshotCommand.CanExecute(null));
        Assert.False(vm.NewReleaseCommand.CanExecute(null));
        Assert.False(vm.OpenDependencySearchCommand.CanExecute(null));
        vm.ProjectName = "Renamed";
        vm.Summary = "Only the summary changes";
        await vm.SaveCommand.ExecuteAsync(null);

        var stored = (await ApiService.GetProjectDetailAsync(token, 1024))!;
        Assert.Equal("Classic Quest Log", stored.Name);
        Assert.Equal("Only the summary changes", stored.Summary);
    }
}
