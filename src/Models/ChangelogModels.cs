/*
 * Data shapes for a changelog: mutable document classes with string versions and dates and named
 * lists of changes, plus immutable records carrying a typed DateOnly date or display-ready text.
 */
using System;
using System.Collections.Generic;

namespace CalveTro.Creator.Models;

public sealed class ChangelogDocument
{
    public List<ChangelogReleaseDocument> Releases { get; set; } = [];
}

public sealed class ChangelogReleaseDocument
{
    public string Version { get; set; } = "";
    public string Date { get; set; } = "";
    /// <summary>
    /// The default dictionary matches category keys ignoring case, so "Added" and "added" are the
    /// same key.
    /// </summary>
    public Dictionary<string, List<string>> Changes { get; set; } = new(StringComparer.OrdinalIgnoreCase);
}

public sealed record ChangelogRelease(
    string Version,
    DateOnly Date,
    IReadOnlyDictionary<string, IReadOnlyList<string>> Changes);

public sealed record ChangelogDisplayEntry(
    string Version,
    string Date,
    IReadOnlyList<ChangelogDisplayChange> Changes);

public sealed record ChangelogDisplayChange(
    string Text);
