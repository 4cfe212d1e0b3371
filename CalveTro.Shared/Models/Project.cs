using System.ComponentModel;
using System.Text.Json.Serialization;
using Avalonia.Media.Imaging;

namespace CalveTro.Shared.Models;

/// <summary>An author's project as the API returns it. Status: 1 approved, 2 pending, 3 rejected.</summary>
public class Project : INotifyPropertyChanged
{
    private DateTime _lastUpdated;

    /// <summary>Raised for LastUpdated only, which a save changes while the edit page shows it.</summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    public long ProjectId { get; set; }
    public string Name { get; set; } = "";
    public string? AltName { get; set; }
    public string Game { get; set; } = "";
    public string Summary { get; set; } = "";
    public string? RepoUrl { get; set; }
    public string? LogoUrl { get; set; }

    /// <summary>A client-side cache of the decoded logo; never sent or received.</summary>
    [JsonIgnore]
    public Bitmap? LogoBitmap { get; set; }

    public string? LicenseName { get; set; }
    public ProjectLicenseContent? LicenseContent { get; set; }
    public long? RequiredTierId { get; set; }
    public int? RequiredTierLevel { get; set; }
    public List<int> CategoryIds { get; set; } = [];
    public int? Status { get; set; }
    public DateTime DateCreated { get; set; }
    public DateTime LastUpdated
    {
        get => _lastUpdated;
        set
        {
            _lastUpdated = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(LastUpdated)));
        }
    }
    public long Downloads { get; set; }
    public string DescriptionHtml { get; set; } = "";
    public string? RequiredDependencies { get; set; }
    public int Images { get; set; }
}

public record ProjectLicenseContent
{
    public string? Type { get; init; }
    public string? Holder { get; init; }
    public string? Year { get; init; }
    public string? Content { get; init; }
}

public record ProjectSubmissionResult(int Code, string Message, long ProjectId, int? Status, System.Text.Json.Nodes.JsonNode? Data);

public record ProjectDependencySearchResult(long ProjectId, string Name, string Author, string? LogoUrl, IReadOnlyList<string> AdaptedVersions);

public record CategoryOption(int Id, int? ParentId, string Name);

public record PagedResult<T>(IReadOnlyList<T> Items, int Total);
