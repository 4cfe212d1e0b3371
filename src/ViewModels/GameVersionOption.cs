/*
 * Describes one entry in a version list. Headers sit at indent 0 and cannot be selected. Versions
 * sit at indent 16 and can carry a server.
 */
namespace CalveTro.Creator.ViewModels;

public record GameVersionOption(string Name, bool IsGroupHeader, int Indent, string Server = "")
{
    public static GameVersionOption Header(string name) => new(name, true, 0);
    public static GameVersionOption Version(string name, string server = "") => new(name, false, 16, server);
    public bool IsSelectable => !IsGroupHeader;
}
