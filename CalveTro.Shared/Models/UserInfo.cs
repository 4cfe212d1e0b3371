namespace CalveTro.Shared.Models;

public record UserInfo
{
    public long UserId { get; init; }
    public string? UserName { get; init; }
    public string? NickName { get; init; }
    public string? ShortId { get; init; }
    public string? AvatarUrl { get; init; }
    public bool IsAuthor { get; init; }
    public bool IsAddonAuthor { get; init; }
    public bool CanUseCreatorTool { get; init; }
}
