/*
 * Loads the structured changelog bundled as an Avalonia asset, reads its YAML with camelCase keys
 * into a ChangelogDocument, and returns the releases newest first. TryLoad owns the whole pipeline
 * and catches every failure. A missing asset, a YAML error, or a validation error from
 * ValidateAndSort all give an empty list and false, so callers never receive a partially validated
 * list. ValidateAndSort throws on the first bad release, so a single invalid entry rejects the
 * whole file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Avalonia.Platform;
using CalveTro.Creator.Models;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace CalveTro.Creator.Services;

/// <summary>
/// 读取启动时可用的结构化更新日志，并在界面可见区域布局前完成验证。
/// </summary>
public static class ChangelogCatalog
{
    private const string ChangelogUri = "avares://CalveTro.Creator/Assets/changelog.yaml";

    /// <summary>
    /// Every release must supply a non-empty change list for each of these codes. Any other
    /// language keys in the YAML are not copied into the result.
    /// </summary>
    private static readonly string[] RequiredLanguages = ["zh-CN", "en-US"];

    /// <summary>
    /// 尝试加载结构化更新日志。
    /// </summary>
    /// <param name="releases">验证完成后的发布记录。</param>
    /// <returns>资产存在且内容合法时返回 true；否则返回 false。</returns>
    public static bool TryLoad(out IReadOnlyList<ChangelogRelease> releases)
    {
        try
        {
            using var stream = AssetLoader.Open(new Uri(ChangelogUri));
            using var reader = new StreamReader(stream);
            var deserializer = new DeserializerBuilder()
                .WithNamingConvention(CamelCaseNamingConvention.Instance)
                .Build();
            var document = deserializer.Deserialize<ChangelogDocument>(reader);
            // A file with no releases passes validation with an empty list, so TryLoad returns
            // true with nothing to show.
            releases = ValidateAndSort(document);
            return true;
        }
#pragma warning disable CA1031
        catch
        {
            // Reached for any exception, including the InvalidDataException thrown by validation.
            // The out value is reset so it is never left unassigned.
            releases = [];
            return false;
        }
#pragma warning restore CA1031
    }

    private static IReadOnlyList<ChangelogRelease> ValidateAndSort(ChangelogDocument? document)
    {
        // An empty YAML stream deserializes to a null document. That case and an empty release
        // list are both treated as valid but empty, not as errors.
        if (document?.Releases is null || document.Releases.Count == 0)
            return [];

        var releases = new List<ChangelogRelease>(document.Releases.Count);
        foreach (var release in document.Releases)
        {
            // The version is trimmed before the emptiness check, so a whitespace-only version is
            // rejected. The date must match the exact pattern with a four-digit year and two-digit
            // month and day; a single-digit month fails.
            var version = release.Version.Trim();
            if (version.Length == 0
                || !DateOnly.TryParseExact(
                    release.Date,
                    "yyyy-MM-dd",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out var date))
            {
                throw new InvalidDataException("Invalid changelog release metadata.");
            }

            // The comparer is case-insensitive, so consumers can look up "zh-cn" and get the entry
            // stored under "zh-CN".
            var changes = new Dictionary<string, IReadOnlyList<string>>(
                StringComparer.OrdinalIgnoreCase);
            foreach (var languageCode in RequiredLanguages)
            {
                if (!release.Changes.TryGetValue(languageCode, out var items))
                    throw new InvalidDataException("Missing changelog language: " + languageCode + ".");

                // Items are trimmed, and null or blank ones are dropped. For example, [" Fix crash
                // ", "", null] becomes ["Fix crash"]. Only if nothing remains is the language
                // treated as empty.
                var normalized = items.Select(static item => item?.Trim() ?? string.Empty)
                    .Where(static item => item.Length > 0)
                    .ToArray();
                if (normalized.Length == 0)
                    throw new InvalidDataException("Empty changelog language: " + languageCode + ".");
                changes[languageCode] = normalized;
            }

            releases.Add(new ChangelogRelease(version, date, changes));
        }

        // OrderByDescending is a stable sort, so releases that share a date keep their order from
        // the YAML.
        return releases.OrderByDescending(static release => release.Date).ToArray();
    }
}
