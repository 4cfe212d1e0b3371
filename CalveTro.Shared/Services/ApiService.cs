using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;
using CalveTro.Shared.Models;

namespace CalveTro.Shared.Services;

/// <summary>
/// The web API client. Every response is the envelope { code, message, data }. Calls that return an
/// ApiResult hand back non-success codes; calls that return data throw ApiResponseException.
/// </summary>
public static class ApiService
{
    private static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);
    private static HttpClient s_http = CreateClient(null);
    private static Uri? s_baseAddress;
    private static string s_releaseUploadPathTemplate = "calvetro/wow/addons/{projectId}/files/{fileId}/{fileName}";

    /// <summary>The proxied client; downloads share it.</summary>
    internal static HttpClient Http => s_http;

    public static void Configure(string baseUrl) => s_baseAddress = new Uri(baseUrl.TrimEnd('/') + "/");

    public static void ConfigureReleaseUploadPathTemplate(string template) => s_releaseUploadPathTemplate = template;

    public static void ConfigureProxy(ProxySettings settings) => s_http = CreateClient(settings);

    private static HttpClient CreateClient(ProxySettings? settings)
    {
        var handler = new HttpClientHandler();
        if (settings is { Type: not ProxyType.None } && !string.IsNullOrWhiteSpace(settings.Host))
        {
            var scheme = settings.Type == ProxyType.Socks5 ? "socks5" : "http";
            var proxy = new WebProxy($"{scheme}://{settings.Host}:{settings.Port}");
            if (!string.IsNullOrEmpty(settings.Username))
                proxy.Credentials = new NetworkCredential(settings.Username, settings.Password);
            handler.Proxy = proxy;
            handler.UseProxy = true;
        }
        else
        {
            handler.UseProxy = false;
        }
        return new HttpClient(handler) { Timeout = TimeSpan.FromMinutes(10) };
    }

    public static JsonNode BuildLicenseJson(ProjectLicenseContent content, string? licenseName) => new JsonObject
    {
        ["name"] = licenseName,
        ["type"] = content.Type,
        ["holder"] = content.Holder,
        ["year"] = content.Year,
        ["content"] = content.Content,
    };

    public static Task<byte[]> DownloadByteArrayAsync(string url) => s_http.GetByteArrayAsync(url);

    // ---- sign-in ----

    public static async Task<(string Scene, string ImageData)> GenerateQrCodeAsync(CancellationToken ct)
    {
        var data = await GetDataAsync(HttpMethod.Post, "auth/qr", null, null, ct);
        return (data!["scene"]!.GetValue<string>(), data["image"]!.GetValue<string>());
    }

    public static async Task<(string Status, string? Token)> PollLoginStatusAsync(string scene, CancellationToken ct)
    {
        var data = await GetDataAsync(HttpMethod.Get, $"auth/qr/{Uri.EscapeDataString(scene)}", null, null, ct);
        return (data!["status"]!.GetValue<string>(), data["token"]?.GetValue<string>());
    }

    public static Task<UserInfo?> GetUserInfoAsync(string token) => GetAsync<UserInfo>(token, "auth/me");

    // ---- projects ----

    public static async Task<PagedResult<Project>> GetAuthorProjectsAsync(string token, int pageNum, int pageSize,
        string orderByColumn, string sortDirection, string? name, string? game)
    {
        var query = $"author/projects?pageNum={pageNum}&pageSize={pageSize}&orderByColumn={orderByColumn}&sortDirection={sortDirection}"
            + $"&name={Uri.EscapeDataString(name ?? "")}&game={Uri.EscapeDataString(game ?? "")}";
        return (await GetAsync<PagedResult<Project>>(token, query))!;
    }

    public static Task<Project?> GetProjectDetailAsync(string token, long projectId) =>
        GetAsync<Project>(token, $"author/projects/{projectId}");

    public static async Task<ProjectSubmissionResult> CreateProjectAsync(string token, string name, string? altName,
        string summary, string? repoUrl, string categories, string logoWebpBase64, ProjectLicenseContent license,
        long? requiredTierId)
    {
        var body = new JsonObject
        {
            ["name"] = name,
            ["altName"] = altName,
            ["summary"] = summary,
            ["repoUrl"] = repoUrl,
            ["categories"] = categories,
            ["logo"] = logoWebpBase64,
            ["license"] = BuildLicenseJson(license, license.Type),
            ["requiredTierId"] = requiredTierId,
        };
        var result = await SendAsync(HttpMethod.Post, token, "author/projects", body);
        return new ProjectSubmissionResult(result.Code, result.Message,
            result.Data?["projectId"]?.GetValue<long>() ?? 0, result.Data?["status"]?.GetValue<int?>(), result.Data);
    }

    public static Task<ApiResult> UpdateProjectAsync(string token, long projectId, JsonObject updates) =>
        SendAsync(HttpMethod.Patch, token, $"author/projects/{projectId}", updates);

    public static Task<ApiResult> DeleteProjectAsync(string token, long projectId) =>
        SendAsync(HttpMethod.Delete, token, $"author/projects/{projectId}", null);

    public static Task<IEnumerable<ProjectDependencySearchResult>> QueryProjectDependenciesAsync(string token, string queryName) =>
        SearchProjectsAsync(token, $"name={Uri.EscapeDataString(queryName)}");

    public static Task<IEnumerable<ProjectDependencySearchResult>> QueryProjectDependenciesAsync(string token, IReadOnlyList<int> projectIds) =>
        SearchProjectsAsync(token, $"ids={string.Join(",", projectIds)}");

    private static async Task<IEnumerable<ProjectDependencySearchResult>> SearchProjectsAsync(string token, string query) =>
        await GetAsync<List<ProjectDependencySearchResult>>(token, $"projects/search?{query}") ?? [];

    public static async Task<IReadOnlyList<CategoryOption>> GetCategoriesAsync(string token) =>
        await GetAsync<List<CategoryOption>>(token, "categories") ?? [];

    public static async Task<IReadOnlyList<SubscriptionTier>> GetAuthorSubscriptionTiersAsync(string token) =>
        await GetAsync<List<SubscriptionTier>>(token, "author/subscription-tiers") ?? [];

    public static async Task SaveAuthorSubscriptionTiersAsync(string token, List<SubscriptionTierSaveItem> items) =>
        EnsureSuccess(await SendAsync(HttpMethod.Put, token, "author/subscription-tiers", JsonSerializer.SerializeToNode(items, Json)));

    // ---- releases ----

    public static async Task<PagedResult<Release>> GetAuthorProjectFilesAsync(string token, long projectId, int pageNum,
        int pageSize, string orderByColumn, string sortDirection) =>
        (await GetAsync<PagedResult<Release>>(token,
            $"author/projects/{projectId}/files?pageNum={pageNum}&pageSize={pageSize}&orderByColumn={orderByColumn}&sortDirection={sortDirection}"))!;

    public static Task<Release?> GetReleaseFileDetailAsync(string token, long fileId) =>
        GetAsync<Release>(token, $"author/files/{fileId}");

    public static Task<ApiResult> DeleteReleaseFileAsync(string token, long projectId, long fileId) =>
        SendAsync(HttpMethod.Delete, token, $"author/projects/{projectId}/files/{fileId}", null);

    public static async Task<IReadOnlyList<GameVersionGroup>> GetGameVersionsAsync(string token) =>
        await GetAsync<List<GameVersionGroup>>(token, "game-versions") ?? [];

    public static async Task<long> CreateReleaseFileIdAsync(string token, long projectId)
    {
        var result = EnsureSuccess(await SendAsync(HttpMethod.Post, token, $"author/projects/{projectId}/files", null));
        return result.Data!["fileId"]!.GetValue<long>();
    }

    /// <summary>Uploads the zip to the CDN at the path the upload template gives; returns that path.</summary>
    public static async Task<string> UploadReleasePackageAsync(string token, long projectId, long fileId, string filePath,
        IProgress<long>? progress, CancellationToken ct = default)
    {
        var uploadPath = s_releaseUploadPathTemplate
            .Replace("{projectId}", projectId.ToString())
            .Replace("{fileId}", fileId.ToString())
            .Replace("{fileName}", Path.GetFileName(filePath));
        await using var file = File.OpenRead(filePath);
        using var request = new HttpRequestMessage(HttpMethod.Put, CdnService.Resolve(uploadPath))
        {
            Content = new ProgressStreamContent(file, progress),
        };
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        using var response = await s_http.SendAsync(request, ct);
        if (!response.IsSuccessStatusCode)
            throw new ApiResponseException((int)response.StatusCode, $"{(int)response.StatusCode} {response.ReasonPhrase}");
        return uploadPath;
    }

    public static Task<ApiResult> CreateReleaseAsync(string token, long projectId, long fileId, string versionName,
        ReleaseType type, IReadOnlyList<string> gameVersions, string changelog, string uploadPath, string md5, long size) =>
        SendAsync(HttpMethod.Put, token, $"author/projects/{projectId}/files/{fileId}", new JsonObject
        {
            ["versionName"] = versionName,
            ["type"] = (int)type,
            ["gameVersions"] = new JsonArray(gameVersions.Select(v => (JsonNode?)v).ToArray()),
            ["changelog"] = changelog,
            ["uploadPath"] = uploadPath,
            ["md5"] = md5,
            ["size"] = size,
        });

    public static Task<ApiResult> UpdateReleaseAsync(string token, long projectId, long releaseId, string versionName,
        ReleaseType type, IReadOnlyList<string> gameVersions, string changelog) =>
        SendAsync(HttpMethod.Patch, token, $"author/projects/{projectId}/releases/{releaseId}", new JsonObject
        {
            ["versionName"] = versionName,
            ["type"] = (int)type,
            ["gameVersions"] = new JsonArray(gameVersions.Select(v => (JsonNode?)v).ToArray()),
            ["changelog"] = changelog,
        });

    // ---- transport ----

    private static async Task<T?> GetAsync<T>(string token, string path)
    {
        var data = await GetDataAsync(HttpMethod.Get, path, token, null, CancellationToken.None);
        return data is null ? default : data.Deserialize<T>(Json);
    }

    private static async Task<JsonNode?> GetDataAsync(HttpMethod method, string path, string? token, JsonNode? body, CancellationToken ct) =>
        EnsureSuccess(await SendAsync(method, token, path, body, ct)).Data;

    private static ApiResult EnsureSuccess(ApiResult result) =>
        result.Code == 200 ? result : throw new ApiResponseException(result.Code, result.Message);

    private static async Task<ApiResult> SendAsync(HttpMethod method, string? token, string path, JsonNode? body,
        CancellationToken ct = default)
    {
        if (s_baseAddress is null)
            throw new InvalidOperationException("The API address is not configured (setting ApiBaseUrl).");
        using var request = new HttpRequestMessage(method, new Uri(s_baseAddress, path));
        if (token != null)
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        if (body != null)
            request.Content = JsonContent.Create(body, options: Json);
        using var response = await s_http.SendAsync(request, ct);
        if (response.StatusCode == HttpStatusCode.Unauthorized)
            throw new ApiResponseException(401, "Unauthorized");
        response.EnsureSuccessStatusCode();
        var envelope = await response.Content.ReadFromJsonAsync<JsonObject>(Json, ct);
        return new ApiResult(envelope?["code"]?.GetValue<int>() ?? 500, envelope?["message"]?.GetValue<string>() ?? "",
            envelope?["data"]?.DeepClone());
    }

    /// <summary>Streams a file as the request body, reporting the bytes sent.</summary>
    private sealed class ProgressStreamContent(Stream source, IProgress<long>? progress) : HttpContent
    {
        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext? context)
        {
            var buffer = new byte[81920];
            long sent = 0;
            int read;
            while ((read = await source.ReadAsync(buffer)) > 0)
            {
                await stream.WriteAsync(buffer.AsMemory(0, read));
                sent += read;
                progress?.Report(sent);
            }
        }

        protected override bool TryComputeLength(out long length)
        {
            length = source.Length;
            return true;
        }
    }
}
