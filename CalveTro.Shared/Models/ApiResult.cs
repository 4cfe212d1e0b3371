using System.Text.Json.Nodes;
using Avalonia.Controls.Notifications;

namespace CalveTro.Shared.Models;

/// <summary>The API envelope: 200 OK, 250 saved pending review, 251 saved with failed images.</summary>
public record ApiResult(int Code, string Message, JsonNode? Data = null)
{
    public bool IsSuccess => Code is >= 200 and < 300;

    public static ApiResult Success(string message) => new(200, message);

    public static ApiResult Error(string message, int code = 500, JsonNode? data = null) => new(code, message, data);
}

public record ApiNotification(string Title, string Content, NotificationType Type)
{
    public static ApiNotification FromResult(ApiResult result, string successTitle, string failureTitle)
    {
        var type = result.Code switch
        {
            200 => NotificationType.Success,
            250 => NotificationType.Information,
            251 => NotificationType.Warning,
            _ => NotificationType.Error,
        };
        return new ApiNotification(result.IsSuccess ? successTitle : failureTitle, result.Message, type);
    }
}
