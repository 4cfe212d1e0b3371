/*
 * Resolves paths against a CDN base set once by Configure, builds the legal page links from it,
 * and opens URLs in the system's default handler. Resolve passes absolute http and https URLs
 * through unchanged and joins anything else to the base. Until Configure runs, relative paths
 * resolve to null, so the legal links are empty strings and Open ignores them.
 */
namespace CalveTro.Shared.Services;

/// <summary>Turns CDN-relative paths into absolute URLs against the configured CDN base.</summary>
public static class CdnService
{
    private static string? s_baseUrl;

    /// <summary>
    /// Trailing slashes collapse to one, and Resolve strips leading ones, so "base//" plus
    /// "/legal/x" joins as "base/legal/x".
    /// </summary>
    public static void Configure(string baseUrl) => s_baseUrl = baseUrl.TrimEnd('/') + "/";

    public static string? Resolve(string? pathOrUrl)
    {
        if (string.IsNullOrWhiteSpace(pathOrUrl))
            return null;
        // The scheme test matters because a rooted path such as "/legal/x" can parse as an
        // absolute file URI on Unix.
        if (Uri.TryCreate(pathOrUrl, UriKind.Absolute, out var absolute) && absolute.Scheme is "http" or "https")
            return pathOrUrl;
        return s_baseUrl is null ? null : s_baseUrl + pathOrUrl.TrimStart('/');
    }
}

/// <summary>The legal documents, served as static pages on the CDN.</summary>
public static class LegalDocumentLinks
{
    public static string UserAgreementUrl => CdnService.Resolve("legal/user-agreement.html") ?? "";
    public static string PrivacyPolicyUrl => CdnService.Resolve("legal/privacy-policy.html") ?? "";
    public static string ThirdPartySharingUrl => CdnService.Resolve("legal/third-party-sharing.html") ?? "";
    public static string CreatorRevenuePlanUrl => CdnService.Resolve("legal/creator-revenue-plan.html") ?? "";
}

public static class ExternalLinkLauncher
{
    public static void Open(string? url)
    {
        if (string.IsNullOrWhiteSpace(url))
            return;
        try
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch (Exception ex) when (ex is System.ComponentModel.Win32Exception or InvalidOperationException)
        {
            // No browser is registered on this machine: nothing to open.
        }
    }
}
