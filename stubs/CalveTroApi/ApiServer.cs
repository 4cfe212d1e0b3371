// Replacement for the web API the app calls (no such server exists here): in memory, bound to
// loopback. The QR sign-in is a plain stand-in: POST /api/auth/qr/{scene}/confirm plays the phone
// that scans and confirms the code for a seeded user.
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using CalveTro.Shared.Models;
using QRCoder;

namespace CalveTroApi;

public static class ApiServer
{
    /// <summary>Builds and starts the server on the URL (port 0 picks a free one); read the bound address from Urls.</summary>
    public static WebApplication Start(string url)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.Logging.ClearProviders();
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNameCaseInsensitive = true);
        var app = builder.Build();
        new ApiState().Map(app);
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }
}

internal sealed class ApiState
{
    private const string Game = "World of Warcraft";
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    private readonly object _lock = new();
    private readonly List<UserInfo> _users =
    [
        new() { UserId = 1, UserName = "creator", NickName = "Creator", ShortId = "C10001", IsAuthor = true, IsAddonAuthor = true, CanUseCreatorTool = true },
        new() { UserId = 2, UserName = "reader", NickName = "Reader", ShortId = "R20002" },
        new() { UserId = 3, UserName = "other", NickName = "Other Author", ShortId = "O30003", IsAuthor = true, CanUseCreatorTool = true },
    ];
    private readonly ConcurrentDictionary<string, long> _sessions = new();
    private readonly ConcurrentDictionary<string, string?> _scenes = new();
    private readonly ConcurrentDictionary<string, byte[]> _cdn = new();
    private readonly Dictionary<long, (Project Project, long AuthorId)> _projects = [];
    private readonly Dictionary<long, List<Release>> _releases = [];
    private readonly Dictionary<long, long> _reservedFiles = [];
    private readonly Dictionary<long, List<SubscriptionTier>> _tiers = [];
    private string? _latestScene;
    private long _nextProjectId = 200000000, _nextFileId = 5000, _nextReleaseId = 1, _nextTierId = 10;

    private readonly List<CategoryOption> _categories =
    [
        new(1, null, "Combat"), new(2, null, "Interface"), new(3, null, "Quests"), new(4, null, "Professions"),
        new(11, 2, "Action Bars"), new(12, 2, "Unit Frames"), new(13, 1, "Damage Meters"), new(14, 3, "Quest Helpers"),
    ];

    private readonly List<GameVersionGroup> _gameVersions =
    [
        new("Wrath of the Lich King", "WOW", ["3.3.5"]),
        new("Cataclysm", "WOW", ["4.3.4"]),
        new("Retail", "WOW", ["11.0.7", "11.1.0"]),
    ];

    public ApiState()
    {
        var now = DateTime.Now;
        _projects[1024] = (new Project
        {
            ProjectId = 1024, Name = "Classic Quest Log", Game = Game, Summary = "A longer quest log.", Status = 1,
            CategoryIds = [3, 14], DateCreated = now.AddDays(-90), LastUpdated = now.AddDays(-3), Downloads = 1200,
            DescriptionHtml = "<p>A longer quest log.</p>", LicenseName = "MIT", LicenseContent = new() { Type = "MIT", Holder = "Creator", Year = "2024" },
        }, 1);
        _projects[1025] = (new Project
        {
            ProjectId = 1025, Name = "Bar Tender Lite", Game = Game, Summary = "Action bar layouts.", Status = 1,
            CategoryIds = [2, 11], DateCreated = now.AddDays(-60), LastUpdated = now.AddDays(-10),
        }, 3);
        _tiers[1] =
        [
            new(1, "1", 1, 6, "Supporter", "Thanks in the credits.", true, false, null, null, null, null, null, "Welcome!", 0),
            new(2, "1", 2, 18, "Early Access", "Test builds a week early.", true, false, null, null, null, null, null, "Welcome aboard!", 2),
            new(3, "1", 3, 30, "Patron", "Vote on the roadmap.", false, false, null, null, null, null, null, "Thank you!", 0),
        ];
        foreach (var (name, title) in new[] { ("user-agreement", "User Agreement"), ("privacy-policy", "Privacy Policy"),
                     ("third-party-sharing", "Third-Party Sharing"), ("creator-revenue-plan", "Creator Revenue Plan") })
        {
            _cdn[$"legal/{name}.html"] = System.Text.Encoding.UTF8.GetBytes(
                $"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{title}</title></head><body><h1>{title}</h1>" +
                "<p>Stand-in text served by the replacement server.</p></body></html>");
        }
    }

    private static IResult Envelope(object? data = null, int code = 200, string message = "OK") =>
        Results.Json(new { code, message, data }, Json);

    private static IResult Fail(int code, string message) => Envelope(null, code, message);

    private UserInfo? User(HttpContext context)
    {
        var header = context.Request.Headers.Authorization.ToString();
        return header.StartsWith("Bearer ") && _sessions.TryGetValue(header[7..], out var id)
            ? _users.First(u => u.UserId == id)
            : null;
    }

    /// <summary>Runs the handler for a signed-in user, under the state lock; 401 otherwise.</summary>
    private Delegate Authed(Func<UserInfo, HttpContext, IResult> handler) => (HttpContext context) =>
    {
        var user = User(context);
        if (user is null)
            return Results.Unauthorized();
        lock (_lock)
            return handler(user, context);
    };

    private Delegate AuthedBody(Func<UserInfo, HttpContext, JsonNode, IResult> handler) => async (HttpContext context) =>
    {
        var body = await JsonNode.ParseAsync(context.Request.Body) ?? new JsonObject();
        var user = User(context);
        if (user is null)
            return Results.Unauthorized();
        lock (_lock)
            return handler(user, context, body);
    };

    private static long Id(HttpContext c, string name = "id") => long.Parse((string)c.Request.RouteValues[name]!);

    private static string Query(HttpContext c, string name) => c.Request.Query[name].ToString();

    private bool Owns(UserInfo user, long projectId) => _projects.TryGetValue(projectId, out var p) && p.AuthorId == user.UserId;

    public void Map(WebApplication app)
    {
        var api = app.MapGroup("/api");

        // ---- QR sign-in stand-in ----
        api.MapPost("/auth/qr", () =>
        {
            var scene = Guid.NewGuid().ToString("N");
            _scenes[scene] = null;
            _latestScene = scene;
            using var qr = QRCodeGenerator.GenerateQrCode($"calvetro://login/{scene}", QRCodeGenerator.ECCLevel.M);
            var png = new PngByteQRCode(qr).GetGraphic(8);
            return Envelope(new { scene, image = "data:image/png;base64," + Convert.ToBase64String(png) });
        });
        api.MapGet("/auth/qr/{scene}", (string scene) =>
            _scenes.TryGetValue(scene, out var token)
                ? Envelope(new { status = token is null ? "WAITING" : "CONFIRMED", token })
                : Fail(404, "Unknown QR code."));
        // "latest" confirms the most recently issued code, for manual runs.
        api.MapPost("/auth/qr/{scene}/confirm", (string scene, string? user) =>
        {
            if (scene == "latest")
                scene = _latestScene ?? "";
            var account = _users.FirstOrDefault(u => u.UserName == (user ?? "creator"));
            if (account is null || !_scenes.ContainsKey(scene))
                return Fail(404, "Unknown QR code or user.");
            _scenes[scene] = CreateSession(account.UserId);
            return Envelope();
        });
        api.MapGet("/auth/me", Authed((user, _) => Envelope(user)));

        // ---- reference data ----
        api.MapGet("/categories", Authed((_, _) => Envelope(_categories)));
        api.MapGet("/game-versions", Authed((_, _) => Envelope(_gameVersions)));

        // ---- projects ----
        api.MapGet("/author/projects", Authed(ListProjects));
        api.MapPost("/author/projects", AuthedBody(CreateProject));
        api.MapGet("/author/projects/{id}", Authed((user, c) =>
            Owns(user, Id(c)) ? Envelope(_projects[Id(c)].Project) : Fail(404, "Project not found.")));
        api.MapPatch("/author/projects/{id}", AuthedBody(UpdateProject));
        api.MapDelete("/author/projects/{id}", Authed((user, c) =>
        {
            if (!Owns(user, Id(c)))
                return Fail(404, "Project not found.");
            _projects.Remove(Id(c));
            _releases.Remove(Id(c));
            foreach (var key in _cdn.Keys.Where(k => k.StartsWith($"calvetro/wow/addons/{Id(c)}/")))
                _cdn.TryRemove(key, out _);
            return Envelope();
        }));
        api.MapGet("/projects/search", Authed(SearchProjects));

        // ---- releases ----
        api.MapGet("/author/projects/{id}/files", Authed((user, c) =>
        {
            if (!Owns(user, Id(c)))
                return Fail(404, "Project not found.");
            IEnumerable<Release> releases = _releases.GetValueOrDefault(Id(c)) ?? [];
            releases = Query(c, "sortDirection") == "asc" ? releases.OrderBy(r => r.Id) : releases.OrderByDescending(r => r.Id);
            return Page(releases.ToList(), c);
        }));
        api.MapPost("/author/projects/{id}/files", Authed((user, c) =>
        {
            if (!Owns(user, Id(c)))
                return Fail(404, "Project not found.");
            var fileId = _nextFileId++;
            _reservedFiles[fileId] = Id(c);
            return Envelope(new { fileId });
        }));
        api.MapPut("/author/projects/{id}/files/{fileId}", AuthedBody(CreateRelease));
        api.MapDelete("/author/projects/{id}/files/{fileId}", Authed((user, c) =>
        {
            var fileId = Id(c, "fileId");
            if (!Owns(user, Id(c)))
                return Fail(404, "Project not found.");
            var release = _releases.GetValueOrDefault(Id(c))?.FirstOrDefault(r => r.FileId == fileId);
            if (release is null && !_reservedFiles.Remove(fileId))
                return Fail(404, "Release file not found.");
            if (release is not null)
            {
                _releases[Id(c)].Remove(release);
                _cdn.TryRemove(release.UploadPath ?? "", out _);
            }
            return Envelope();
        }));
        api.MapPatch("/author/projects/{id}/releases/{releaseId}", AuthedBody((user, c, body) =>
        {
            var release = Owns(user, Id(c)) ? _releases.GetValueOrDefault(Id(c))?.FirstOrDefault(r => r.Id == Id(c, "releaseId")) : null;
            if (release is null)
                return Fail(404, "Release not found.");
            ApplyReleaseFields(release, body);
            return Envelope();
        }));
        api.MapGet("/author/files/{fileId}", Authed((user, c) =>
        {
            var release = _releases.Where(p => Owns(user, p.Key)).SelectMany(p => p.Value).FirstOrDefault(r => r.FileId == Id(c, "fileId"));
            return release is null ? Fail(404, "Release file not found.") : Envelope(release);
        }));

        // ---- subscription tiers (the author's own configuration; no payment is taken) ----
        api.MapGet("/author/subscription-tiers", Authed((user, _) => Envelope(_tiers.GetValueOrDefault(user.UserId) ?? [])));
        api.MapPut("/author/subscription-tiers", AuthedBody(SaveTiers));

        // ---- CDN ----
        app.MapGet("/cdn/{**path}", (string path) => _cdn.TryGetValue(path, out var bytes)
            ? Results.Bytes(bytes, path.EndsWith(".html") ? "text/html; charset=utf-8" : "application/octet-stream")
            : Results.NotFound());
        app.MapPut("/cdn/{**path}", async (HttpContext context, string path) =>
        {
            if (User(context) is null)
                return Results.Unauthorized();
            using var buffer = new MemoryStream();
            await context.Request.Body.CopyToAsync(buffer);
            _cdn[path] = buffer.ToArray();
            return Results.Ok();
        });
    }

    /// <summary>Signs the user in and returns the session token.</summary>
    public string CreateSession(long userId)
    {
        var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        _sessions[token] = userId;
        return token;
    }

    private static IResult Page<T>(List<T> items, HttpContext c)
    {
        var pageNum = Math.Max(1, int.TryParse(Query(c, "pageNum"), out var n) ? n : 1);
        var pageSize = Math.Max(1, int.TryParse(Query(c, "pageSize"), out var s) ? s : 10);
        return Envelope(new { items = items.Skip((pageNum - 1) * pageSize).Take(pageSize), total = items.Count });
    }

    private IResult ListProjects(UserInfo user, HttpContext c)
    {
        var name = Query(c, "name");
        var game = Query(c, "game");
        var projects = _projects.Values.Where(p => p.AuthorId == user.UserId).Select(p => p.Project)
            .Where(p => name.Length == 0 || p.Name.Contains(name, StringComparison.OrdinalIgnoreCase)
                || p.AltName?.Contains(name, StringComparison.OrdinalIgnoreCase) == true)
            .Where(p => game.Length == 0 || p.Game == game);
        Func<Project, object> key = Query(c, "orderByColumn") switch
        {
            "name" => p => p.Name,
            "game" => p => p.Game,
            "lastUpdated" => p => p.LastUpdated,
            "downloads" => p => p.Downloads,
            _ => p => p.DateCreated,
        };
        projects = Query(c, "sortDirection") == "asc" ? projects.OrderBy(key) : projects.OrderByDescending(key);
        return Page(projects.ToList(), c);
    }

    private static string LogoPath(long projectId) => $"calvetro/wow/addons/{projectId}/images/logo.webp";

    private static byte[]? DecodeImage(string? base64)
    {
        try
        {
            var bytes = Convert.FromBase64String(base64 ?? "");
            return bytes.Length > 0 ? bytes : null;
        }
        catch (FormatException)
        {
            return null;
        }
    }

    private IResult CreateProject(UserInfo user, HttpContext c, JsonNode body)
    {
        var now = DateTime.Now;
        var project = new Project
        {
            ProjectId = _nextProjectId++, Game = Game, Status = 2, DateCreated = now, LastUpdated = now,
            Name = body["name"]?.GetValue<string>() ?? "", AltName = body["altName"]?.GetValue<string>(),
            Summary = body["summary"]?.GetValue<string>() ?? "", RepoUrl = body["repoUrl"]?.GetValue<string>(),
            CategoryIds = ParseIds(body["categories"]?.GetValue<string>()),
        };
        ApplyLicense(project, body["license"]);
        ApplyTier(project, user, body["requiredTierId"]?.ToString());
        if (string.IsNullOrWhiteSpace(project.Name))
            return Fail(400, "A project name is required.");
        if (!user.IsAddonAuthor)
            return Fail(403, "Only add-on authors can create add-on projects.");
        _projects[project.ProjectId] = (project, user.UserId);
        var logo = DecodeImage(body["logo"]?.GetValue<string>());
        if (logo is null)
            return Envelope(new { projectId = project.ProjectId, status = project.Status }, 251, "Project created; failed images: logo.webp");
        _cdn[LogoPath(project.ProjectId)] = logo;
        project.LogoUrl = LogoPath(project.ProjectId);
        return Envelope(new { projectId = project.ProjectId, status = project.Status });
    }

    private static List<int> ParseIds(string? csv) =>
        (csv ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(int.Parse).ToList();

    private static string? Text(JsonNode? value) => value?.GetValue<string>() is { } text && text != "<null>" ? text : null;

    private static void ApplyLicense(Project project, JsonNode? license)
    {
        if (license is null)
            return;
        project.LicenseName = license["name"]?.GetValue<string>();
        project.LicenseContent = new ProjectLicenseContent
        {
            Type = license["type"]?.GetValue<string>(), Holder = license["holder"]?.GetValue<string>(),
            Year = license["year"]?.GetValue<string>(), Content = license["content"]?.GetValue<string>(),
        };
    }

    private void ApplyTier(Project project, UserInfo user, string? tierId)
    {
        var tier = _tiers.GetValueOrDefault(user.UserId)?.FirstOrDefault(t => t.Id.ToString() == tierId);
        project.RequiredTierId = tier?.Id;
        project.RequiredTierLevel = tier?.TierLevel;
    }

    private IResult UpdateProject(UserInfo user, HttpContext c, JsonNode body)
    {
        if (!Owns(user, Id(c)))
            return Fail(404, "Project not found.");
        var project = _projects[Id(c)].Project;
        var reviewed = false;
        foreach (var (key, value) in body.AsObject())
        {
            switch (key)
            {
                case "name": project.Name = Text(value) ?? ""; reviewed = true; break;
                case "altName": project.AltName = Text(value); reviewed = true; break;
                case "summary": project.Summary = Text(value) ?? ""; reviewed = true; break;
                case "description": project.DescriptionHtml = Text(value) ?? ""; reviewed = true; break;
                case "repoUrl": project.RepoUrl = Text(value); break;
                case "requiredTierId": ApplyTier(project, user, Text(value)); break;
                case "categories": project.CategoryIds = ParseIds(Text(value)); break;
                case "requiredDependencies": project.RequiredDependencies = Text(value); break;
                case "license": ApplyLicense(project, value); break;
                case "images": project.Images = value!.GetValue<int>(); break;
            }
        }
        var failed = ApplyImageOps(project, body["imagesOps"]?.AsArray() ?? []);
        project.LastUpdated = DateTime.Now;
        if (reviewed)
            project.Status = 2;
        if (failed.Count > 0)
            return Fail(251, "Saved; failed images: " + string.Join(", ", failed));
        return reviewed ? Fail(250, "Saved; the changes are waiting for review.") : Envelope();
    }

    /// <summary>Applies delete, rename and upload operations to the project's images; returns the failed names.</summary>
    private List<string> ApplyImageOps(Project project, JsonArray operations)
    {
        var folder = $"calvetro/wow/addons/{project.ProjectId}/images/";
        var failed = new List<string>();
        foreach (var operation in operations)
        {
            var name = operation!["name"]?.GetValue<string>() ?? operation["to"]?.GetValue<string>() ?? "";
            switch (operation["op"]?.GetValue<string>())
            {
                case "delete":
                    _cdn.TryRemove(folder + name, out _);
                    break;
                case "rename":
                    if (_cdn.TryRemove(folder + operation["from"]!.GetValue<string>(), out var moved))
                        _cdn[folder + name] = moved;
                    break;
                case "upload":
                    if (DecodeImage(operation["base64"]?.GetValue<string>()) is { } bytes)
                        _cdn[folder + name] = bytes;
                    else
                        failed.Add(name);
                    break;
            }
        }
        project.LogoUrl = _cdn.ContainsKey(folder + "logo.webp") ? folder + "logo.webp" : null;
        return failed;
    }

    private IResult SearchProjects(UserInfo user, HttpContext c)
    {
        IEnumerable<(Project Project, long AuthorId)> found = _projects.Values;
        var ids = Query(c, "ids");
        if (ids.Length > 0)
        {
            var wanted = ParseIds(ids);
            found = found.Where(p => wanted.Contains((int)p.Project.ProjectId));
        }
        else
        {
            // The name is a SQL LIKE pattern: % matches any run of characters, _ one character.
            var pattern = "^" + string.Join(".*", Query(c, "name").Split('%').Select(part => Regex.Escape(part).Replace("_", "."))) + "$";
            found = found.Where(p => Regex.IsMatch(p.Project.Name, pattern, RegexOptions.IgnoreCase));
        }
        return Envelope(found.Select(p => new ProjectDependencySearchResult(p.Project.ProjectId, p.Project.Name,
            _users.First(u => u.UserId == p.AuthorId).NickName ?? "", p.Project.LogoUrl, AdaptedVersions(p.Project.ProjectId))).ToList());
    }

    private List<string> AdaptedVersions(long projectId) =>
        (_releases.GetValueOrDefault(projectId) ?? []).SelectMany(r => r.GameVersions).Distinct()
            .Select(v => $"{_gameVersions.FirstOrDefault(g => g.Versions.Contains(v))?.Server ?? "WOW"}_{v}").ToList();

    private IResult CreateRelease(UserInfo user, HttpContext c, JsonNode body)
    {
        var fileId = Id(c, "fileId");
        if (!Owns(user, Id(c)) || _reservedFiles.GetValueOrDefault(fileId) != Id(c))
            return Fail(404, "The file id was not reserved for this project.");
        var uploadPath = body["uploadPath"]?.GetValue<string>() ?? "";
        if (!_cdn.TryGetValue(uploadPath, out var package))
            return Fail(400, "The package was not uploaded.");
        if (package.LongLength != body["size"]?.GetValue<long>()
            || !string.Equals(Convert.ToHexString(MD5.HashData(package)), body["md5"]?.GetValue<string>(), StringComparison.OrdinalIgnoreCase))
            return Fail(400, "The uploaded package does not match its size or MD5.");
        var release = new Release { Id = _nextReleaseId++, FileId = fileId, UploadPath = uploadPath, Updated = DateTime.Now };
        ApplyReleaseFields(release, body);
        _reservedFiles.Remove(fileId);
        (_releases.TryGetValue(Id(c), out var list) ? list : _releases[Id(c)] = []).Add(release);
        _projects[Id(c)].Project.LastUpdated = DateTime.Now;
        return Envelope(release);
    }

    private static void ApplyReleaseFields(Release release, JsonNode body)
    {
        release.VersionName = body["versionName"]?.GetValue<string>() ?? release.VersionName;
        release.Type = body["type"] is { } type ? (ReleaseType)type.GetValue<int>() : release.Type;
        release.GameVersions = body["gameVersions"]?.Deserialize<List<string>>() ?? release.GameVersions;
        release.Changelog = body["changelog"]?.GetValue<string>() ?? release.Changelog;
        release.Updated = DateTime.Now;
    }

    private IResult SaveTiers(UserInfo user, HttpContext c, JsonNode body)
    {
        var items = body.Deserialize<List<SubscriptionTierSaveItem>>(Json) ?? [];
        var tiers = _tiers.TryGetValue(user.UserId, out var existing) ? existing : _tiers[user.UserId] = [];
        foreach (var item in items)
        {
            var old = tiers.FirstOrDefault(t => t.TierLevel == item.TierLevel);
            var tier = new SubscriptionTier(old?.Id ?? _nextTierId++, user.UserId.ToString(), item.TierLevel, item.MonthlyPrice ?? 0,
                item.Title, item.BenefitContent, item.IsEnabled != 0, item.IsSeason != 0, item.SeasonTotalPrice, old?.SeasonTotalDays,
                old?.SeasonStartAt, item.SeasonEndAt, item.SeasonMinPrice, item.WelcomeMsg, old?.ActiveSubscriberCount ?? 0);
            if (old is not null)
                tiers[tiers.IndexOf(old)] = tier;
            else
                tiers.Add(tier);
        }
        return Envelope();
    }
}
