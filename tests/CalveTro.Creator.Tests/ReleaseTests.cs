/*
 * Drives the release form view model through creating, editing, packaging, retrying and cancelling
 * releases, and checks each result against the server's file list and the built zip. AddonFolder
 * writes a small add-on into a fresh temporary directory. FilledFormAsync points the form at that
 * folder through PickRepositoryFolderFunc and fills the required fields. PublishAsync submits the
 * form and reads the newest file back. Submission runs as named steps that each carry a status, so
 * tests assert on step keys and statuses. Tests that need a failed upload point CdnService at an
 * unreachable local address and then restore the test configuration.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using Avalonia.Controls.Notifications;
using Avalonia.Headless.XUnit;
using CalveTro.Creator.ViewModels;
using CalveTro.Shared.Models;
using CalveTro.Shared.Services;

namespace CalveTro.Creator.Tests;

public class ReleaseTests
{
    /// <summary>A small add-on folder on disk.</summary>
    internal static string AddonFolder()
    {
        // A unique parent directory per call keeps folders apart, and the leaf name RaidTimer is
        // the top folder the upload test expects in the archive.
        var dir = Path.Combine(Path.GetTempPath(), "addons-" + Guid.NewGuid().ToString("N"), "RaidTimer");
        // The nested Locales file checks that subfolders are packed and listed in the generated
        // toc.
        Directory.CreateDirectory(Path.Combine(dir, "Locales"));
        File.WriteAllText(Path.Combine(dir, "RaidTimer.lua"), "print('pull')\n");
        File.WriteAllText(Path.Combine(dir, "Locales", "enUS.lua"), "L = {}\n");
        return dir;
    }

    /// <summary>A release form for the project with a folder, a version name and one game version.</summary>
    internal static async Task<ReleaseFormPageViewModel> FilledFormAsync(Project project, string token, string version = "1.0.0")
    {
        var folder = AddonFolder();
        // CurrentUserName is what the built toc writes as its Author.
        var vm = new ReleaseFormPageViewModel { CurrentToken = token, CurrentUserName = "creator", PickRepositoryFolderFunc = () => Task.FromResult<string?>(folder) };
        // StartCreate runs before game versions are loaded and the folder is added.
        vm.StartCreate(project);
        await vm.EnsureGameVersionsLoadedAsync(token);
        await vm.AddRepositoryFolderCommand.ExecuteAsync(null);
        vm.VersionName = version;
        // Only selectable options are picked, because group headers share this list.
        vm.SelectedGameVersions.Add(vm.GameVersionOptions.First(o => o.IsSelectable));
        vm.Changelog = "First";
        return vm;
    }

    /// <summary>Uploads a release through the form and returns it as the server lists it.</summary>
    internal static async Task<Release> PublishAsync(Project project, string token)
    {
        var vm = await FilledFormAsync(project, token);
        await vm.SubmitCommand.ExecuteAsync(null);
        Assert.All(vm.SubmitSteps, step => Assert.Equal(ReleaseSubmitStepStatus.Completed, step.Status));
        // Sorting by dateCreated descending puts the release just uploaded at Items[0].
        return (await ApiService.GetAuthorProjectFilesAsync(token, project.ProjectId, 1, 10, "dateCreated", "desc")).Items[0];
    }

    [AvaloniaFact]
    public async Task UploadedReleaseIsListedAndDownloadsBackAsTheBuiltZip()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync("Release Upload");
        var vm = await FilledFormAsync(project, token);
        Release? submitted = null;
        vm.OnReleaseSubmitted = release => submitted = release;

        await vm.SubmitCommand.ExecuteAsync(null);

        // A create with upload runs these nine steps in this order.
        Assert.Equal(["GettingFileId", "PreparingFiles", "OrganizingFolders", "WritingProjectIdentifier", "GeneratingTocFiles",
            "CreatingArchive", "UploadingPackage", "CreatingRelease", "VerifyingRelease"], vm.SubmitSteps.Select(s => s.Key));
        Assert.All(vm.SubmitSteps, step => Assert.Equal(ReleaseSubmitStepStatus.Completed, step.Status));
        Assert.Equal("1.0.0", submitted!.VersionName);
        var listed = (await ApiService.GetAuthorProjectFilesAsync(token, project.ProjectId, 1, 10, "dateCreated", "desc")).Items.Single();
        Assert.Equal(submitted.FileId, listed.FileId);

        var zip = await ApiService.DownloadByteArrayAsync(CdnService.Resolve(listed.UploadPath)!);
        // The lowercase MD5 hex of the downloaded bytes must appear in the CreatingArchive step's
        // detail, which ties the uploaded file to the archive that was built.
        var md5 = Convert.ToHexString(MD5.HashData(zip)).ToLowerInvariant();
        Assert.Contains(md5, vm.SubmitSteps.Single(s => s.Key == "CreatingArchive").DetailText);
        using var archive = new ZipArchive(new MemoryStream(zip));
        // The source folder has no toc, so this one is generated; it must carry the project id,
        // version, author and the locale file with a backslash path.
        var toc = new StreamReader(archive.GetEntry("RaidTimer/RaidTimer.toc")!.Open()).ReadToEnd();
        Assert.Contains($"## X-CalveTro-ProjectId: {project.ProjectId}", toc);
        Assert.Contains("## Version: 1.0.0", toc);
        Assert.Contains("## Author: creator", toc);
        Assert.Contains(@"Locales\enUS.lua", toc);
        Assert.NotNull(archive.GetEntry("RaidTimer/Locales/enUS.lua"));
    }

    [AvaloniaFact]
    public async Task EditingAReleaseSavesItsChangelogAndType()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync("Release Edit");
        var release = await PublishAsync(project, token);
        var detail = (await ApiService.GetReleaseFileDetailAsync(token, release.FileId))!;

        var vm = new ReleaseFormPageViewModel { CurrentToken = token };
        // StartEdit fills the form from the stored detail, including its changelog and game
        // versions.
        vm.StartEdit(project, detail);
        await vm.EnsureGameVersionsLoadedAsync(token);
        Assert.True(vm.IsEditMode);
        Assert.Equal("First", vm.Changelog);
        Assert.Equal(detail.GameVersions, vm.SelectedGameVersions.OfType<GameVersionOption>().Select(o => o.Name));
        vm.Changelog = "Fixed the timer";
        vm.SelectedReleaseType = vm.ReleaseTypeOptions.Single(o => o.Type == ReleaseType.Beta);

        await vm.SubmitCommand.ExecuteAsync(null);

        // Saving an edit is a single UpdatingRelease step, with no rebuild or upload.
        Assert.Equal("UpdatingRelease", Assert.Single(vm.SubmitSteps).Key);
        var reopened = (await ApiService.GetReleaseFileDetailAsync(token, release.FileId))!;
        Assert.Equal("Fixed the timer", reopened.Changelog);
        Assert.Equal(ReleaseType.Beta, reopened.Type);
    }

    [AvaloniaFact]
    public async Task SubmitNeedsAFolderAVersionNameAndAGameVersion()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync("Release Checks");
        var vm = await FilledFormAsync(project, token);
        Assert.True(vm.SubmitCommand.CanExecute(null));

        vm.VersionName = "  ";
        Assert.False(vm.SubmitCommand.CanExecute(null));
        vm.VersionName = "1.0.1";

        var version = vm.SelectedGameVersions[0];
        // The version list indents each version under its group header.
        var item = CalveTro.Creator.Views.ReleaseFormPage.GameVersionItemTemplate.Build(version)!;
        item.DataContext = version;
        // The built item is indented 16 units on the left.
        Assert.Equal(16, item.Margin.Left);
        vm.SelectedGameVersions.Clear();
        Assert.False(vm.SubmitCommand.CanExecute(null));
        vm.SelectedGameVersions.Add(version);

        // Deleting the only repository clears the selection, which disables submit.
        vm.RepositoryOptions[0].DeleteCommand.Execute(null);
        Assert.Null(vm.SelectedRepository);
        Assert.False(vm.SubmitCommand.CanExecute(null));
    }

    /// <summary>Submits with the CDN unreachable, so the upload step fails.</summary>
    private static async Task SubmitWhileTheCdnIsDownAsync(ReleaseFormPageViewModel vm)
    {
        // The CDN base is pointed at a local address where the upload cannot succeed.
        CdnService.Configure("http://127.0.0.1:9/cdn/");
        try
        {
            await vm.SubmitCommand.ExecuteAsync(null);
        }
        finally
        {
            // The finally block restores the normal configuration even if submit throws, so later
            // tests reach the real CDN.
            TestApp.Configure();
        }
    }

    [AvaloniaFact]
    public async Task AFailedUploadOffersRetryWhichResumesFromIt()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync("Release Retry");
        var vm = await FilledFormAsync(project, token);
        await SubmitWhileTheCdnIsDownAsync(vm);
        var upload = vm.SubmitSteps.Single(s => s.Key == "UploadingPackage");
        Assert.Equal(ReleaseSubmitStepStatus.Failed, upload.Status);
        Assert.True(upload.HasError);
        // Steps after the failed one stay pending rather than failed.
        Assert.Equal(ReleaseSubmitStepStatus.Pending, vm.SubmitSteps.Single(s => s.Key == "CreatingRelease").Status);
        var reservedStep = vm.SubmitSteps.Single(s => s.Key == "GettingFileId");
        // The first step's elapsed text is recorded so the test can show that retry did not run it
        // again.
        var reservedAt = reservedStep.ElapsedTimeText;

        await ((CommunityToolkit.Mvvm.Input.IAsyncRelayCommand)upload.RetryCommand!).ExecuteAsync(null);

        Assert.All(vm.SubmitSteps, step => Assert.Equal(ReleaseSubmitStepStatus.Completed, step.Status));
        Assert.Equal(reservedAt, reservedStep.ElapsedTimeText);
        // Retrying leaves exactly one listed file, so no second release was made.
        Assert.Single((await ApiService.GetAuthorProjectFilesAsync(token, project.ProjectId, 1, 10, "dateCreated", "desc")).Items);
    }

    [AvaloniaFact]
    public async Task LeavingAfterAFailureGivesTheReservedFileIdBack()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync("Release Cleanup");
        var vm = await FilledFormAsync(project, token);
        var cleanup = new List<bool>();
        // The callback records each change of the cleanup flag, and the test expects it to turn on
        // and then off.
        vm.OnReleaseCleanupChanged = cleanup.Add;
        await SubmitWhileTheCdnIsDownAsync(vm);

        // Cancelling after a failure runs a CancellingRelease step that gives the reserved file id
        // back.
        vm.CancelCommand.Execute(null);

        Assert.True(await TestWait.UntilAsync(() => cleanup.Count == 2));
        Assert.Equal([true, false], cleanup);
        Assert.Equal(ReleaseSubmitStepStatus.Completed, vm.SubmitSteps.Single(s => s.Key == "CancellingRelease").Status);
    }

    [AvaloniaFact]
    public async Task PackageOnlySavesTheZipWhereTheUserChoseWithTheFoldersOwnTocUnderTheEntryName()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync("Release Package");
        var vm = await FilledFormAsync(project, token);
        // The folder's own toc is written in, and the repository is renamed, to check that the toc
        // is kept and renamed to the entry name.
        File.WriteAllLines(Path.Combine(vm.SelectedRepository!.Path, "RaidTimer.toc"),
            ["## Interface: 30300", "## Version: 0.0.1-dev", "## SavedVariables: RaidTimerDB", @"Locales\enUS.lua", "RaidTimer.lua"]);
        vm.SelectedRepository.Name = "RaidTimerX";
        var target = Path.Combine(Path.GetTempPath(), $"package-{Guid.NewGuid():N}.zip");
        string? suggested = null;
        // The save picker receives the suggested file name, which is the entry name joined to the
        // version by a dash, then .zip.
        vm.PickPackageSavePathFunc = name => { suggested = name; return Task.FromResult<string?>(target); };
        var notifications = new List<NotificationType>();
        vm.ShowNotification = (_, _, type) => notifications.Add(type);
        // With UploadPackage off, the zip is only saved, so GettingFileId and UploadingPackage
        // never run.
        vm.UploadPackage = false;

        await vm.SubmitCommand.ExecuteAsync(null);

        Assert.Equal("RaidTimerX-1.0.0.zip", suggested);
        Assert.DoesNotContain(vm.SubmitSteps, s => s.Key is "GettingFileId" or "UploadingPackage");
        using var archive = ZipFile.OpenRead(target);
        Assert.NotNull(archive.GetEntry("RaidTimerX/RaidTimer.lua"));
        Assert.Null(archive.GetEntry("RaidTimerX/RaidTimer.toc"));
        var toc = new StreamReader(archive.GetEntry("RaidTimerX/RaidTimerX.toc")!.Open()).ReadToEnd();
        // The folder's lines keep their order, Version takes the form's value, and ProjectId,
        // Title and Author are added after the existing header lines and before the file list.
        Assert.Equal(["## Interface: 30300", "## Version: 1.0.0", "## SavedVariables: RaidTimerDB", $"## X-CalveTro-ProjectId: {project.ProjectId}",
            "## Title: RaidTimerX", "## Author: creator", @"Locales\enUS.lua", "RaidTimer.lua"], toc.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        Assert.Equal([NotificationType.Success], notifications);
        // Nothing reaches the server in package-only mode.
        Assert.Empty((await ApiService.GetAuthorProjectFilesAsync(token, project.ProjectId, 1, 10, "dateCreated", "desc")).Items);
    }

    [AvaloniaFact]
    public async Task RepositoryFoldersAreRememberedPerProject()
    {
        var token = await TestApp.SignInAsync();
        var project = await ProjectTests.CreateAsync("Release Folders");
        var first = await FilledFormAsync(project, token);
        // The rename is kept for the project, so a new form for it shows the renamed folder
        // already selected, and deleting it empties the list for the next form.
        first.RepositoryOptions[0].Name = "RaidTimerCore";

        var again = new ReleaseFormPageViewModel();
        again.StartCreate(project);

        var option = Assert.Single(again.RepositoryOptions);
        Assert.Equal("RaidTimerCore", option.Name);
        Assert.Same(option, again.SelectedRepository);
        option.DeleteCommand.Execute(null);
        var third = new ReleaseFormPageViewModel();
        third.StartCreate(project);
        Assert.Empty(third.RepositoryOptions);
    }
}
