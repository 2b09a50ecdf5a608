namespace Sellaro.WechatPay;

/// <summary>
/// Error envelope with a typed detail. It has no JsonPropertyName, so default options match the
/// JSON names case-sensitively.
/// </summary>
public class WechatPayRes<TData>
{
    public string Code { get; set; }
    public string Message { get; set; }
    public TData Detail { get; set; }
}

public class WechatPayResParamError
{
    public string Field { get; set; }
    public string Value { get; set; }
    public string Issue { get; set; }
    public string Location { get; set; }
}
