/*
 * Checks project creation and the project list through their view models, run headless under
 * Avalonia against a signed-in test session. FilledCreatePageAsync builds a create page that is
 * ready to submit. CreateAsync runs that page's create command and captures the result through
 * OnProjectCreated, and the release tests reuse both helpers. List tests add a random
 * six-character tag to project names so that searches match only the projects that test made. They
 * poll with TestWait.UntilAsync because the list reloads from the server asynchronously after each
 * search, sort or filter change.
 */
using Avalonia.Headless.XUnit;
using CalveTro.Creator.ViewModels;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;
using SkiaSharp;

namespace CalveTro.Creator.Tests;

public class ProjectTests
{
    /// <summary>A create page with the game chosen and every required field filled in.</summary>
    internal static async Task<ProjectCreatePageViewModel> FilledCreatePageAsync(string name)
    {
        // Categories are loaded through a list page before the create page is built, because the
        // create page's AvailableCategories is read from what this call loaded.
        await new ProjectListPageViewModel().LoadCategoriesOnceAsync();
        // The logo picker is replaced by a function that returns a solid-colour test image, so
        // PickLogoCommand never opens a file dialog.
        var vm = new ProjectCreatePageViewModel { PickLogoFunc = () => Task.FromResult<PickedLogo?>(TestApp.Image(SKColors.OrangeRed)) };
        // The game is chosen before categories are picked, since AvailableCategories is read only
        // after SelectGameCommand has run.
        vm.SelectGameCommand.Execute(vm.AvailableGames[0]);
        vm.ProjectName = name;
        vm.Summary = "A summary";
        await vm.PickLogoCommand.ExecuteAsync(null);
        // One category is added because create stays disabled with none, as
        // TheFormChecksKeepCreateDisabled shows.
        vm.SelectedCategories.Add(vm.AvailableCategories[0]);
        return vm;
    }

    /// <summary>Creates a project through the create page, as a user would.</summary>
    internal static async Task<Project> CreateAsync(string name)
    {
        var vm = await FilledCreatePageAsync(name);
        Project? created = null;
        // The new project reaches the caller only through this callback, not as the command's
        // return value.
        vm.OnProjectCreated = project => created = project;
        // Checking CanExecute first reports an incomplete form here, before creation is attempted.
        Assert.True(vm.CreateCommand.CanExecute(null));
        await vm.CreateCommand.ExecuteAsync(null);
        return created!;
    }

    [AvaloniaFact]
    public async Task CreateSendsTheProjectWithItsLogoAndCategories()
    {
        var token = await TestApp.SignInAsync();
        var vm = await FilledCreatePageAsync("Create Test");
        // A repository-style address is accepted, unlike the non-repository address in the next
        // test.
        vm.RepoUrl = "https://github.com/creator/create-test";
        ApiNotification? notification = null;
        vm.ShowApiNotification = n => notification = n;
        Project? created = null;
        vm.OnProjectCreated = project => created = project;

        await vm.CreateCommand.ExecuteAsync(null);

        Assert.Equal(Avalonia.Controls.Notifications.NotificationType.Success, notification!.Type);
        // The project is read back from the server by id, so the assertions check what was stored
        // and not what the view model holds.
        var stored = await ApiService.GetProjectDetailAsync(token, created!.ProjectId);
        // The test requires server-assigned ids to be at or above 200,000,000.
        Assert.True(stored!.ProjectId >= 200_000_000);
        Assert.Equal("Create Test", stored.Name);
        Assert.Equal("World of Warcraft", stored.Game);
        Assert.Equal([vm.AvailableCategories[0].Id], stored.CategoryIds);
        // No license was picked, so this checks the license the form sends by default.
        Assert.Equal("All Rights Reserved", stored.LicenseContent!.Type);
        // The stored logo path is resolved through CdnService and downloaded, which proves the
        // picked logo was uploaded.
        Assert.NotEmpty(await ApiService.DownloadByteArrayAsync(CdnService.Resolve(stored.LogoUrl)!));

        // A creator without the add-on role is refused: the failure is shown and nothing opens.
        await TestApp.SignInAsync("other");
        // Resetting created ensures that Assert.Null proves this submit produced nothing.
        created = null;
        await vm.CreateCommand.ExecuteAsync(null);
        Assert.Equal(Avalonia.Controls.Notifications.NotificationType.Error, notification.Type);
        Assert.Null(created);
    }

    [AvaloniaFact]
    public async Task TheFormChecksKeepCreateDisabled()
    {
        await TestApp.SignInAsync();
        var vm = await FilledCreatePageAsync("Checked");
        Assert.True(vm.CreateCommand.CanExecute(null));

        vm.RepoUrl = "https://example.com/not-a-repository";
        Assert.True(vm.IsRepoUrlInvalid);
        Assert.False(vm.CreateCommand.CanExecute(null));
        // An empty RepoUrl is valid, so clearing it restores a submittable form.
        vm.RepoUrl = "";

        // A whitespace-only name counts as missing.
        vm.ProjectName = " ";
        Assert.False(vm.CreateCommand.CanExecute(null));
        vm.ProjectName = "Checked";

        // A custom license blocks create until CustomLicenseContent is filled in.
        vm.SelectedLicense = vm.AvailableLicenses.First(l => l.IsCustom);
        Assert.False(vm.CreateCommand.CanExecute(null));
        vm.CustomLicenseContent = "My own terms";
        Assert.True(vm.CreateCommand.CanExecute(null));

        vm.SelectedCategories.Clear();
        Assert.False(vm.CreateCommand.CanExecute(null));
    }

    [AvaloniaFact]
    public async Task ChoosingTheGameAgainKeepsTheChosenCategories()
    {
        await TestApp.SignInAsync();
        var vm = await FilledCreatePageAsync("Categories");
        // The selected item is cast to CategoryViewModel to read its Id.
        var chosenId = ((CategoryViewModel)vm.SelectedCategories[0]).Id;

        vm.SelectGameCommand.Execute(vm.AvailableGames[0]);

        // Exactly one category must survive re-selecting the game, and it must be an item that is
        // still in AvailableCategories.
        var chosen = Assert.Single(vm.SelectedCategories.OfType<CategoryViewModel>());
        Assert.Equal(chosenId, chosen.Id);
        Assert.Contains(chosen, vm.AvailableCategories);
    }

    [AvaloniaFact]
    public async Task CategoriesAndTiersLoadOnceAndFeedTheCreatePage()
    {
        await TestApp.SignInAsync();
        var list = new ProjectListPageViewModel();
        await list.LoadCategoriesOnceAsync();
        await list.LoadSubscriptionTiersOnceAsync();

        var create = new ProjectCreatePageViewModel();
        create.SelectGameCommand.Execute(create.AvailableGames[0]);
        Assert.Equal(CategoryStore.GetCategories().Count(), create.AvailableCategories.Count);
        Assert.Contains(create.AvailableCategories, c => c.Name == "Action Bars");
        // The tier list has one entry more than the store, and that extra first entry is the
        // "none" choice.
        Assert.Equal(SubscriptionTierStore.GetTiers().Count + 1, create.AvailableRequiredTiers.Count);
        Assert.True(create.AvailableRequiredTiers[0].IsNone);
    }

    [AvaloniaFact]
    public async Task TheListSearchesSortsAndFiltersOnTheServer()
    {
        await TestApp.SignInAsync();
        // The first six hex characters of a new GUID make a tag unique enough to isolate this
        // test's projects in search.
        var tag = Guid.NewGuid().ToString("N")[..6];
        await CreateAsync($"Zulu {tag}");
        await CreateAsync($"Alpha {tag}");

        var list = new ProjectListPageViewModel();
        list.SearchText = tag;
        Assert.True(await TestWait.UntilAsync(() => list.Projects.Count == 2));
        // With no sort chosen, the list still puts Alpha before Zulu.
        Assert.Equal($"Alpha {tag}", list.Projects[0].Name);

        // The first Name sort is ascending and the second reverses it; each change reloads, hence
        // the waits.
        list.SortCommand.Execute("Name");
        Assert.True(list.IsSortAscending);
        Assert.True(await TestWait.UntilAsync(() => list.Projects.Count == 2 && list.Projects[0].Name == $"Alpha {tag}"));
        list.SortCommand.Execute("Name");
        Assert.False(list.IsSortAscending);
        Assert.True(await TestWait.UntilAsync(() => list.Projects.Count == 2 && list.Projects[0].Name == $"Zulu {tag}"));

        // A lowercase query still finds "Zulu", so the search ignores case.
        list.SearchText = $"zulu {tag}";
        Assert.True(await TestWait.UntilAsync(() => list.Projects.Count == 1 && list.Projects[0].Name == $"Zulu {tag}"));

        // Filtering by the second game option still leaves the Zulu match, whose game is the one
        // the create page used.
        list.SelectedGameOption = list.GameOptions[1];
        Assert.True(await TestWait.UntilAsync(() => list.Projects.Count == 1));
        Assert.Equal("World of Warcraft", list.Projects[0].Game);
    }

    [AvaloniaFact]
    public async Task ScrollingPastTheFirstPageLoadsTheNextOne()
    {
        var token = await TestApp.SignInAsync();
        var tag = Guid.NewGuid().ToString("N")[..6];
        for (var i = 0; i < 12; i++)
        {
            // The twelve projects are created directly through ApiService to skip the form; the
            // zero-padded index keeps the names distinct.
            await ApiService.CreateProjectAsync(token, $"Paged {tag} {i:00}", null, "s", null, "1", "",
                new ProjectLicenseContent { Type = "MIT" }, null);
        }
        var list = new ProjectListPageViewModel { SearchText = $"Paged {tag}" };
        // The first page holds 10 of the 12 matches, while ProjectTotal reports all 12.
        Assert.True(await TestWait.UntilAsync(() => list.Projects.Count == 10));
        Assert.Equal(12, list.ProjectTotal);
        Assert.True(list.CanLoadMoreProjects);

        await list.LoadMoreProjectsAsync();

        Assert.Equal(12, list.Projects.Count);
        Assert.True(list.IsProjectListComplete);
        // The hint is not awaited right away, so the overlay can be seen while it runs and seen
        // hidden once it ends.
        var hint = list.ShowProjectEndHintAsync();
        Assert.True(list.IsProjectListOverlayVisible);
        await hint;
        Assert.False(list.IsProjectListOverlayVisible);
    }

    [AvaloniaFact]
    public async Task OpeningARowHandsItsProjectToTheEditor()
    {
        var token = await TestApp.SignInAsync();
        var created = await CreateAsync($"Open {Guid.NewGuid():N}");
        var main = new MainWindowViewModel(token, new UserInfo { UserId = 1, UserName = "creator" });
        main.ProjectListPage.SearchText = created.Name;
        Assert.True(await TestWait.UntilAsync(() => main.ProjectListPage.Projects.Count == 1));

        main.ProjectListPage.Projects[0].OpenCommand.Execute(null);

        // The edit state switches at once, but the project detail loads asynchronously, so the
        // test waits for the id to match and loading to finish.
        Assert.True(main.IsEditProjectState);
        Assert.True(await TestWait.UntilAsync(() => main.ProjectEditPage.Project?.ProjectId == created.ProjectId && !main.ProjectEditPage.IsLoadingProjectDetail));
        Assert.Equal(created.Name, main.ProjectEditPage.ProjectName);
    }
}
