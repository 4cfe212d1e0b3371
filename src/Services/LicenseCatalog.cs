using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Avalonia.Platform;
using CalveTro.Creator.Models;

namespace CalveTro.Creator.Services;

/// <summary>
/// 加载许可证目录并按模板生成希望写入项目描述的许可证文本。
/// </summary>
public static class LicenseCatalog
{
    private const string LicenseRoot = "avares://CalveTro.Creator/Assets/Licenses/";

    /// <summary>
    /// Lazy runs LoadLicenses on the first read of Licenses, not at type initialization.
    /// </summary>
    private static readonly System.Lazy<IReadOnlyList<LicenseOption>> LazyLicenses =
        new(LoadLicenses);

    /// <summary>
    /// Both caches are keyed by the file path relative to LicenseRoot. They are kept separate, one
    /// for templates and one for summaries.
    /// </summary>
    private static readonly Dictionary<string, string> TemplateCache = [];
    private static readonly Dictionary<string, string> SummaryCache = [];

    /// <summary>
    /// 获取许可证目录。
    /// </summary>
    public static IReadOnlyList<LicenseOption> Licenses => LazyLicenses.Value;

    /// <summary>
    /// 根据许可证标识查找条目。
    /// </summary>
    /// <param name="id">SPDX 标识或自定义标识。</param>
    /// <returns>找到则返回条目，否则返回 <c>null</c>。</returns>
    public static LicenseOption? FindById(string? id)
    {
        // A null or blank id returns null without forcing the catalog to load.
        if (string.IsNullOrWhiteSpace(id))
            return null;
        foreach (var license in Licenses)
        {
            // The comparison is ordinal and case-sensitive: "mit" does not match an entry whose id
            // is "MIT".
            if (string.Equals(license.Id, id, StringComparison.Ordinal))
                return license;
        }

        return null;
    }

    /// <summary>
    /// 使用许可证模板生成目标许可证。
    /// </summary>
    /// <param name="license">目标许可证。</param>
    /// <param name="copyrightHolder">版权人。</param>
    /// <param name="copyrightYear">版权年份。</param>
    /// <returns>已替换版权占位符的许可证文本。</returns>
    public static string RenderLicense(LicenseOption license, string copyrightHolder, string? copyrightYear)
    {
        // Custom licenses and entries without a template file render as an empty string.
        if (license == null || license.IsCustom || string.IsNullOrWhiteSpace(license.File))
            return "";
        var template = GetTemplate(license);

        return template
            .Replace("[copyright holder]", copyrightHolder, StringComparison.Ordinal)
            .Replace("[copyright year]", copyrightYear, StringComparison.Ordinal);
    }

    /// <summary>
    /// 获取指定许可证在目标语言下的简短说明。
    /// </summary>
    /// <param name="license">目标许可证。</param>
    /// <param name="languageCode">应用语言代码。</param>
    /// <returns>Markdown 说明；没有匹配或许可证为自定义时返回空字符串。</returns>
    public static string GetSummary(LicenseOption license, string languageCode)
    {
        if (license == null || license.IsCustom)
            return "";
        // There is no fallback language. If the requested code has no entry, the result is empty
        // rather than another language's summary.
        var summaryFile = FindSummaryFile(license, languageCode);
        if (summaryFile == null)
            return "";

        if (SummaryCache.TryGetValue(summaryFile, out var cachedSummary))
            return cachedSummary;

        using var stream = AssetLoader.Open(new Uri(LicenseRoot + summaryFile));
        using var reader = new StreamReader(stream);
        var summary = reader.ReadToEnd();
        SummaryCache[summaryFile] = summary;
        return summary;
    }

    private static string? FindSummaryFile(LicenseOption license, string languageCode)
    {
        foreach (var pair in license.Summaries)
        {
            // The match is case-insensitive, so "en-us" finds an "en-US" key. The first matching
            // pair in enumeration order wins.
            if (string.Equals(pair.Key, languageCode, System.StringComparison.OrdinalIgnoreCase))
                return pair.Value;
        }

        return null;
    }

    private static IReadOnlyList<LicenseOption> LoadLicenses()
    {
        using var stream = AssetLoader.Open(new Uri(LicenseRoot + "license-map.json"));
        // Property names match case-insensitively. A JSON literal null deserializes to null and
        // becomes an empty catalog.
        return JsonSerializer.Deserialize<List<LicenseOption>>(
                   stream,
                   new JsonSerializerOptions { PropertyNameCaseInsensitive = true })
               ?? [];
    }

    private static string GetTemplate(LicenseOption license)
    {
        if (license.File == null)
            return "";
        if (TemplateCache.TryGetValue(license.File, out var cachedTemplate))
            return cachedTemplate;

        using var stream = AssetLoader.Open(new Uri(LicenseRoot + license.File));
        using var reader = new StreamReader(stream);
        var template = reader.ReadToEnd();
        TemplateCache[license.File] = template;
        return template;
    }
}
