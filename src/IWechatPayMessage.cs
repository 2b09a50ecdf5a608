/*
 * Contract for request messages: host, relative URL, HTTP method, response type.
 */
using System.Net.Http;

namespace Sellaro.WechatPay
{
    public interface IWechatPayMessage<TRes>
    {
        string GetHost();

        string GetUrl();

        HttpMethod GetHttpMethod();
    }
}
