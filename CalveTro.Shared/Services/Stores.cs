/*
 * Holds state that pages share, none of it guarded by a lock. Tiers and categories are fetched
 * from the server and cached along with their load task, so concurrent EnsureLoadedAsync calls
 * await a single request, and a change event fires after each replacement. Projects and their
 * release lists live in memory, keyed by ProjectId. Repository folders per project persist in one
 * JSON file that every call reads whole.
 */
using CalveTro.Shared.Models;

namespace CalveTro.Shared.Services;

/// <summary>The author's subscription tiers, loaded once and shared by every page.</summary>
public static class SubscriptionTierStore
{
    private static IReadOnlyList<SubscriptionTier> s_tiers = [];
    private static Task? s_loadTask;

    public static event EventHandler? TiersChanged;

    public static IReadOnlyList<SubscriptionTier> GetTiers() => s_tiers;

    /// <summary>
    /// Every caller gets the same task, finished or running; only the first caller's token is used.
    /// </summary>
    public static Task EnsureLoadedAsync(string token) => s_loadTask ??= LoadAsync(token);

    /// <summary>
    /// Replaces the cached task unconditionally, so a refresh always sends a new request.
    /// </summary>
    public static Task RefreshAsync(string token) => s_loadTask = LoadAsync(token);

    public static void ReplaceTiers(IReadOnlyList<SubscriptionTier> tiers)
    {
        s_tiers = tiers;
        // Raised on the thread that finishes the load or calls this method; sender is null because
        // the class is static.
        TiersChanged?.Invoke(null, EventArgs.Empty);
    }

    private static async Task LoadAsync(string token)
    {
        try
        {
            ReplaceTiers(await ApiService.GetAuthorSubscriptionTiersAsync(token));
        }
        catch
        {
            // Clearing the cache before rethrowing means a failed load that was cached does not
            // block a later EnsureLoadedAsync from trying again.
            s_loadTask = null;
            throw;
        }
    }
}

/// <summary>The project categories, loaded once from the server.</summary>
public static class CategoryStore
{
    private static IReadOnlyList<CategoryOption> s_categories = [];
    private static Task? s_loadTask;

    public static event EventHandler? CategoriesChanged;

    public static IEnumerable<CategoryOption> GetCategories() => s_categories;

    public static Task EnsureLoadedAsync(string token) => s_loadTask ??= LoadAsync(token);

    private static async Task LoadAsync(string token)
    {
        try
        {
            s_categories = await ApiService.GetCategoriesAsync(token);
            CategoriesChanged?.Invoke(null, EventArgs.Empty);
        }
        catch
        {
            s_loadTask = null;
            throw;
        }
    }
}

/// <summary>An in-memory cache of the author's projects and their known releases, keyed by ProjectId.</summary>
public static class ProjectStore
{
    private static readonly Dictionary<long, Project> s_projects = [];
    private static readonly Dictionary<long, List<Release>> s_releases = [];

    public static void AddProject(Project project) => s_projects[project.ProjectId] = project;

    /// <summary>
    /// Same body as AddProject: both insert or overwrite by ProjectId.
    /// </summary>
    public static void UpdateProject(Project project) => s_projects[project.ProjectId] = project;

    public static void DeleteProject(Project project)
    {
        s_projects.Remove(project.ProjectId);
        // Cached releases go too, so GetReleases then returns an empty list for that id.
        s_releases.Remove(project.ProjectId);
    }

    public static IEnumerable<Release> GetReleases(Project project) =>
        s_releases.TryGetValue(project.ProjectId, out var releases) ? releases.ToList() : [];

    public static void DeleteRelease(Project project, Release release)
    {
        if (s_releases.TryGetValue(project.ProjectId, out var releases))
            releases.RemoveAll(r => r.FileId == release.FileId);
    }
}

/// <summary>The local add-on folders each project builds releases from, with the chosen one.</summary>
public static class ReleaseRepositoryStore
{
    private const string FileName = "release-repositories.json";

    private sealed class ProjectFolders
    {
        public List<ReleaseRepositoryEntry> Entries { get; set; } = [];
        public string? SelectedId { get; set; }
    }

    public static (IReadOnlyList<ReleaseRepositoryEntry> Entries, string? SelectedId) GetRepositoryFolders(Project project)
    {
        var all = LoadAll();
        // Ids are string keys because the file is a JSON object keyed by property name.
        return all.TryGetValue(project.ProjectId.ToString(), out var folders)
            ? (folders.Entries, folders.SelectedId)
            : ([], null);
    }

    public static void SaveRepositoryFolders(Project project, IEnumerable<ReleaseRepositoryEntry> entries, string? selectedId)
    {
        // Reloading before each write keeps other projects' entries; a broken file reads as empty
        // and is overwritten here.
        var all = LoadAll();
        all[project.ProjectId.ToString()] = new ProjectFolders { Entries = entries.ToList(), SelectedId = selectedId };
        JsonFileStore.Save(FileName, all);
    }

    public static void RemoveRepositoryFolder(Project project)
    {
        var all = LoadAll();
        // Writes only when the project had an entry.
        if (all.Remove(project.ProjectId.ToString()))
            JsonFileStore.Save(FileName, all);
    }

    private static Dictionary<string, ProjectFolders> LoadAll() =>
        JsonFileStore.Load<Dictionary<string, ProjectFolders>>(FileName) ?? [];
}
