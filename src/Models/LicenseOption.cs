/*
 * Describes one selectable license, with keyed summaries and two flags derived from its Id.
 */
using System.Collections.Generic;

namespace CalveTro.Creator.Models;

public sealed class LicenseOption
{
    public string Name { get; init; } = "";
    public string Id { get; init; } = "";
    public string? File { get; init; }
    public IReadOnlyDictionary<string, string> Summaries { get; init; } = new Dictionary<string, string>();
    /// <summary>
    /// True for every Id except these two exact, case-sensitive strings, so an empty Id also counts
    /// as shown.
    /// </summary>
    public bool ShowsId => Id is not "All Rights Reserved" and not "Custom License";
    public bool IsCustom => Id is "Custom License";
}
