namespace CalveTro.Shared.Models;

public enum ProxyType
{
    None,
    Http,
    Socks5,
}

public record ProxySettings
{
    public ProxyType Type { get; init; }
    public string Host { get; init; } = "";
    public int Port { get; init; } = 8080;
    public string Username { get; init; } = "";
    public string Password { get; init; } = "";
}

public class LanguageSettings
{
    public string? LanguageCode { get; init; }
}
