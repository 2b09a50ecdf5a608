/*
 * Abstraction with one parameterless method that produces WechatPayHttpClient instances.
 */
namespace Sellaro.WechatPay
{
    public interface IWechatPayHttpClientFactory
    {
        WechatPayHttpClient CreateClient();
    }
}
