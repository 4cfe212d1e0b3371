/*
 * Converts project descriptions between the HTML stored on the server and the Markdown edited by
 * the user, and builds the preview page. ToEditSource goes from HTML to Markdown, and
 * ToStorageHtml goes from Markdown to HTML. BuildPreviewDocument wraps the ToStorageHtml output,
 * so the preview shows exactly what would be submitted. HTML in both directions passes through
 * SanitizeHtml. The Markdown pipeline and the HTML-to-Markdown converter are built once and shared
 * by every call.
 */
using System;
using System.Text.RegularExpressions;
using Ganss.Xss;
using Markdig;
using ReverseMarkdown;

namespace CalveTro.Creator.Services;

/// <summary>
/// 维护富文本编辑和只读 Markdown 预览共用的 HTML 存储契约。
/// </summary>
public static class DescriptionMarkupService
{
    /// <summary>
    /// Matches an opening tag that starts with a letter, such as "&lt;p&gt;" or "&lt;img
    /// src=x&gt;". Text like "a &lt; b", "&lt;3", or a lone "&lt;/p&gt;" does not match, so it
    /// stays Markdown.
    /// </summary>
    private static readonly Regex HtmlTagPattern = new(
        "<[a-zA-Z][^>]*>",
        RegexOptions.Compiled);

    private static readonly MarkdownPipeline MarkdownPipeline =
        new MarkdownPipelineBuilder().UseAdvancedExtensions().Build();

    /// <summary>
    /// PassThrough keeps tags that have no Markdown form as raw HTML inside the edit source.
    /// Markdig later emits them again, and SanitizeHtml then filters them.
    /// </summary>
    private static readonly Converter HtmlToMarkdownConverter = new(new Config
    {
        GithubFlavored = true,
        RemoveComments = true,
        SmartHrefHandling = true,
        UnknownTags = Config.UnknownTagsOption.PassThrough
    });

    /// <summary>
    /// 将服务器中的 HTML 描述转换为 Markdown 编辑文本。
    /// 已经是 Markdown 的历史描述保持不变。
    /// </summary>
    /// <param name="serverValue">来自服务器的描述原文。</param>
    /// <returns>打开编辑器时显示的 Markdown 源文本。</returns>
    public static string ToEditSource(string serverValue)
    {
        if (string.IsNullOrWhiteSpace(serverValue))
            return string.Empty;

        var value = serverValue.Trim();
        // Values containing no opening tag are treated as Markdown already and returned trimmed,
        // without sanitizing.
        if (!LooksLikeHtml(value))
            return value;

        // The HTML is sanitized before conversion, so disallowed elements never reach the editor
        // source.
        var sanitized = SanitizeHtml(value).Trim();
        return HtmlToMarkdownConverter.Convert(sanitized).Trim();
    }

    /// <summary>
    /// 将 Markdown 编辑源转换为实际提交到服务器的描述 HTML。
    /// </summary>
    /// <param name="editSource">用户在描述编辑器中维护的内容。</param>
    /// <returns>清理后的描述 HTML。</returns>
    public static string ToStorageHtml(string editSource)
    {
        if (string.IsNullOrWhiteSpace(editSource))
            return string.Empty;

        // The Markdown source may contain raw HTML, which Markdig passes through. That is why the
        // output is sanitized afterwards rather than trusted as generated.
        var html = Markdig.Markdown.ToHtml(editSource.Trim(), MarkdownPipeline);
        return SanitizeHtml(html).Trim();
    }

    /// <summary>
    /// 构造用于 WebView 预览的自包含文档,预览文档固定使用暗色内容区。
    /// </summary>
    /// <param name="editSource">用户当前维护的 Markdown 主源。</param>
    /// <returns>可直接交给 WebView 的 HTML 文档。</returns>
    public static string BuildPreviewDocument(string editSource)
    {
        // An empty or whitespace source yields an empty body, but the styled page is still
        // produced.
        var bodyHtml = ToStorageHtml(editSource);
        return
            "<!doctype html>\r\n" +
            "<html>\r\n" +
            "<head>\r\n" +
            "<meta charset=\"utf-8\">\r\n" +
            "<meta name=\"viewport\" content=\"width=device-width, initial-scale=1\">\r\n" +
            "<style>\r\n" +
            ":root { color-scheme: dark; }\r\n" +
            "body {\r\n" +
            "    margin: 0;\r\n" +
            "    padding: 14px;\r\n" +
            "    background: #2a2a2a;\r\n" +
            "    color: #dedede;\r\n" +
            "    font-family: Inter, \"Segoe UI\", sans-serif;\r\n" +
            "    font-size: 13px;\r\n" +
            "    line-height: 1.6;\r\n" +
            "}\r\n" +
            "a { color: #5ca9ff; }\r\n" +
            "img { max-width: 100%; }\r\n" +
            "pre, code { background: #1c1c20; border-radius: 4px; }\r\n" +
            "pre { padding: 10px; overflow: auto; }\r\n" +
            "blockquote { margin-left: 0; padding-left: 12px; border-left: 3px solid #55555a; color: #bdbdbd; }\r\n" +
            "table { border-collapse: collapse; width: 100%; }\r\n" +
            "th, td { border: 1px solid #45454b; padding: 6px 8px; }\r\n" +
            "</style>\r\n" +
            "</head>\r\n" +
            "<body>" + bodyHtml + "</body>\r\n" +
            "</html>";
    }

    private static string SanitizeHtml(string html)
    {
        // A new sanitizer is built on every call. The lists are widened beyond HtmlSanitizer's
        // defaults so class, style and align attributes survive. Inside style, only the listed CSS
        // properties are kept, which preserves rich-text color, alignment and emphasis.
        var sanitizer = new HtmlSanitizer();
        sanitizer.AllowedAttributes.Add("class");
        sanitizer.AllowedAttributes.Add("style");
        sanitizer.AllowedAttributes.Add("align");
        sanitizer.AllowedCssProperties.Add("color");
        sanitizer.AllowedCssProperties.Add("background-color");
        sanitizer.AllowedCssProperties.Add("text-align");
        sanitizer.AllowedCssProperties.Add("font-weight");
        sanitizer.AllowedCssProperties.Add("font-style");
        sanitizer.AllowedCssProperties.Add("text-decoration");
        return sanitizer.Sanitize(html);
    }

    private static bool LooksLikeHtml(string value) => HtmlTagPattern.IsMatch(value);
}
