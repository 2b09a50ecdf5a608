using System.Text.Json.Serialization;

namespace Sellaro.WechatPay;

/// <summary>
/// Error envelope with a typed detail. JsonPropertyName gives the wire names, so default options
/// read the server's error body.
/// </summary>
public class WechatPayRes<TData>
{
    [JsonPropertyName("code")]
    public string Code { get; set; }
    [JsonPropertyName("message")]
    public string Message { get; set; }
    [JsonPropertyName("detail")]
    public TData Detail { get; set; }
}

public class WechatPayResParamError
{
    [JsonPropertyName("field")]
    public string Field { get; set; }
    [JsonPropertyName("value")]
    public string Value { get; set; }
    [JsonPropertyName("issue")]
    public string Issue { get; set; }
    [JsonPropertyName("location")]
    public string Location { get; set; }
}
