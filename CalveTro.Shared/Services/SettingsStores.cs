/*
 * Static stores, each bound to one JSON file through JsonFileStore: session token, proxy settings,
 * language settings, and the users who agreed to the legal documents. Proxy settings are
 * normalized on read and before write.
 */
using CalveTro.Shared.Models;

namespace CalveTro.Shared.Services;

/// <summary>The signed-in session's token.</summary>
public static class TokenStore
{
    private const string FileName = "token.json";

    /// <summary>
    /// Null when the file is missing or cannot be read.
    /// </summary>
    public static string? Load() => JsonFileStore.Load<string>(FileName);

    public static void Save(string token) => JsonFileStore.Save(FileName, token);

    public static void Clear() => JsonFileStore.Delete(FileName);
}

public static class ProxySettingsStore
{
    private const string FileName = "proxy.json";
    private const int DefaultPort = 8080;

    /// <summary>
    /// Never null: a missing file becomes a new ProxySettings before Normalize runs, so a port of 0
    /// or 70000 comes back as 8080.
    /// </summary>
    public static ProxySettings Load() => Normalize(JsonFileStore.Load<ProxySettings>(FileName) ?? new ProxySettings());

    public static void Save(ProxySettings settings) => JsonFileStore.Save(FileName, Normalize(settings));

    /// <summary>Trims the host and user name; a port outside 1..65535 becomes the default.</summary>
    public static ProxySettings Normalize(ProxySettings settings) => settings with
    {
        Host = settings.Host?.Trim() ?? "",
        Username = settings.Username?.Trim() ?? "",
        Password = settings.Password ?? "",
        Port = settings.Port is >= 1 and <= 65535 ? settings.Port : DefaultPort,
    };
}

public static class LanguageSettingsStore
{
    private const string FileName = "language.json";

    /// <summary>
    /// Unlike the proxy store, returns null when nothing is saved.
    /// </summary>
    public static LanguageSettings? Load() => JsonFileStore.Load<LanguageSettings>(FileName);

    public static void Save(LanguageSettings settings) => JsonFileStore.Save(FileName, settings);
}

/// <summary>Remembers, per user, that the legal documents were agreed to.</summary>
public static class ConsentStore
{
    private const string FileName = "consent.json";

    public static bool HasAgreed(long userId, string? userName) =>
        JsonFileStore.Load<List<string>>(FileName)?.Contains(Key(userId, userName)) == true;

    public static void Save(long userId, string? userName)
    {
        var agreed = JsonFileStore.Load<List<string>>(FileName) ?? [];
        // Keeps each key once and skips the write when it is already there.
        if (!agreed.Contains(Key(userId, userName)))
        {
            agreed.Add(Key(userId, userName));
            JsonFileStore.Save(FileName, agreed);
        }
    }

    /// <summary>
    /// For 42 and "dev" this gives "42:dev"; a null name gives "42:", so a renamed user no longer
    /// matches an earlier agreement.
    /// </summary>
    private static string Key(long userId, string? userName) => $"{userId}:{userName}";
}
