namespace CalveTro.Shared.Services;

/// <summary>The data root every store writes under; chosen once at start-up.</summary>
public static class AppDataPaths
{
    private static string? s_root;

    public static string Root => s_root ?? Path.Combine(Path.GetTempPath(), "CalveTro.Creator");

    public static void Initialize(string rootDir)
    {
        Directory.CreateDirectory(rootDir);
        s_root = rootDir;
    }

    public static string GetDirectoryPath(string name) => Path.Combine(Root, name);
}
