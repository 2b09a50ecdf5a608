/*
 * Outcome of SendAsync, holding the parsed data or error code, the raw reply, and the request's
 * signing values. Validate turns a bad outcome into an exception and otherwise returns the same
 * instance for chaining.
 */
using System.Diagnostics;
using System.Net;
namespace Sellaro.WechatPay;

[DebuggerDisplay("{BizCode}:{BizMessage}")]
public class WechatPayResult<TResult>
{
    public TResult? Data { get; set; }
    public string? RequestId {get ;set; }
    public string? Timestamp {get ;set; }
    public string? NonceStr {get ;set; }
    public HttpStatusCode StatusCode { get; set; }
    public string? BizMessage { get; set; }
    public string? BizCode { get; set; }
    public string? RawResString { get; set; }

    public WechatPayResult<TResult> Validate(string message, params HttpStatusCode[] httpStatusCodes)
    {
        // With no codes given, only 200 passes.
        if (httpStatusCodes.Length == 0)
            httpStatusCodes = [HttpStatusCode.OK];
        // Status is checked first, so a 400 whose body has a code throws the status message, not
        // the BizCode one.
        if (httpStatusCodes.All(x => x != StatusCode))
        {
            throw new WechatPayExceptionException(message + "获得到错误的返回状态" + StatusCode);
        }
        if (BizCode is not null)
        {
            throw new WechatPayExceptionException(message + ":" + BizCode + "," + BizMessage);
        }
        return this;
    }
}
