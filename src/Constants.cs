/*
 * Base addresses that request messages prefix to their API paths.
 */
namespace Sellaro.WechatPay;

public class Constants
{
    public const string GlobalApiHost = "https://apihk.mch.weixin.qq.com";
    public const string ChinaApiHost = "https://api.mch.weixin.qq.com";
}
