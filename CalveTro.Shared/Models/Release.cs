namespace CalveTro.Shared.Models;

public enum ReleaseType
{
    Release = 1,
    Beta = 2,
    Alpha = 3,
}

/// <summary>A release file of a project. Id addresses the release; FileId the uploaded file.</summary>
public class Release
{
    public long Id { get; set; }
    public long FileId { get; set; }
    public string VersionName { get; set; } = "";
    public ReleaseType Type { get; set; }
    public DateTime Updated { get; set; }
    public List<string> GameVersions { get; set; } = [];
    public long Downloads { get; set; }
    public string? UploadPath { get; set; }
    public string? Changelog { get; set; }
}

public class ReleaseRepositoryEntry
{
    public string Id { get; set; } = "";
    public string Name { get; set; } = "";
    public string Path { get; set; } = "";
}

public record GameVersionGroup(string Name, string Server, IReadOnlyList<string> Versions);
