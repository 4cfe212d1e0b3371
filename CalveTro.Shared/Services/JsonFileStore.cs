/*
 * Maps a file name to a path under AppDataPaths.Root and round-trips a value through JSON there.
 * Load reads a missing, unreadable or malformed file as default, while Save and Delete let their
 * errors reach the caller.
 */
using System.Text.Json;

namespace CalveTro.Shared.Services;

/// <summary>Reads and writes one JSON file under the data root; a missing or broken file reads as default.</summary>
internal static class JsonFileStore
{
    /// <summary>
    /// Web defaults write camelCase names and read property names case-insensitively.
    /// </summary>
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web) { WriteIndented = true };

    public static T? Load<T>(string fileName)
    {
        try
        {
            var path = AppDataPaths.GetDirectoryPath(fileName);
            return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), Options) : default;
        }
        catch (Exception ex) when (ex is IOException or JsonException or UnauthorizedAccessException)
        {
            return default;
        }
    }

    public static void Save<T>(string fileName, T value)
    {
        var path = AppDataPaths.GetDirectoryPath(fileName);
        // The parent folder is created first, since the data root may not exist yet.
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, JsonSerializer.Serialize(value, Options));
    }

    public static void Delete(string fileName) => File.Delete(AppDataPaths.GetDirectoryPath(fileName));
}
