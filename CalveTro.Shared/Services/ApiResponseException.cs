namespace CalveTro.Shared.Services;

/// <summary>The server answered with a non-success envelope code (or HTTP 401); Message is the server's.</summary>
public class ApiResponseException(int code, string message) : Exception(message)
{
    public int Code { get; } = code;
}
