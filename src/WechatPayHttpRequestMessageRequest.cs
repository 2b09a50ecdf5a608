/*
 * Builds the outgoing HttpRequestMessage and keeps the values the signature is computed from, so
 * the signer and the Authorization header see the same timestamp, nonce and body. AddSignHeader
 * must run before the message from GetMessage is sent.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Sellaro.WechatPay;

public class WechatPayHttpRequestMessageRequest
{
    private readonly HttpRequestMessage _httpRequestMessage;
    private readonly long _timestamp;
    private readonly string _nonceStr;
    private readonly string _httpBody;
    /// <summary>
    /// First cannot fail here, because the constructor always adds Request-ID.
    /// </summary>
    public string RequestId { get => _httpRequestMessage.Headers.GetValues("Request-ID").First(); }
    public string Timestamp { get => _timestamp.ToString(); }
    public string NonceStr { get => _nonceStr; }
    public HttpMethod HttpMethod { get => _httpRequestMessage.Method; }
    public Uri RequestUri { get => _httpRequestMessage.RequestUri; }
    public string HttpBody { get => _httpBody; }

    public WechatPayHttpRequestMessageRequest(HttpMethod httpMethod, string url, string requestId, string lang, string httpBody)
    {
        _httpRequestMessage = new HttpRequestMessage(httpMethod, url);
        _httpRequestMessage.Headers.Add("Request-ID", requestId);
        _httpRequestMessage.Headers.Add("Accept-Language", lang);
        _httpBody = httpBody;
        // Content is set even for an empty body, so a GET also carries an empty application/json
        // content.
        _httpRequestMessage.Content = new StringContent(httpBody, Encoding.UTF8, "application/json");
        // Unix time in whole seconds, taken once at construction.
        _timestamp = DateTimeOffset.Now.ToUnixTimeSeconds();
        _nonceStr = Guid.NewGuid().ToString("N");
    }

    public void AddSignHeader(string signHeader)
    {
        _httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue("WECHATPAY2-SHA256-RSA2048", signHeader);
    }

    public HttpRequestMessage GetMessage()
    {
        return _httpRequestMessage;
    }
}
