/*
 * Supplies GetHost, which returns the global API host constant.
 */
namespace Sellaro.WechatPay.Global;

public class GlobalMessageBase
{
    public string GetHost() => Constants.GlobalApiHost;
}
