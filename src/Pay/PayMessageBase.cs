/*
 * Supplies GetHost, which returns the China API host constant.
 */
namespace Sellaro.WechatPay.Pay;

public class PayMessageBase
{
    public string GetHost() => Constants.ChinaApiHost;
}
