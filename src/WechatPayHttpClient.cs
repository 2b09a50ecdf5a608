/*
 * Sends one signed call to the payment API and wraps the reply. SendAsync builds the URL from the
 * message, serializes a body for any method but GET, and wraps both in a
 * WechatPayHttpRequestMessageRequest, which fixes the request id, timestamp and nonce. The
 * merchant signs from that wrapper. Only then are Accept and User-Agent added, and the signature
 * does not cover them. The reply is parsed as TRes or as an error body, and the signing inputs are
 * copied into the result for tracing.
 */
using Microsoft.Extensions.Logging;
using System.Net;
using System.Net.Http.Headers;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay;

public class WechatPayHttpClient
{
    private readonly ILogger<WechatPayHttpClient> _logger;
    private readonly HttpClient _httpClient;

    public WechatPayHttpClient(HttpClient httpClient, ILoggerFactory loggerFactory)
    {
        _logger = loggerFactory.CreateLogger<WechatPayHttpClient>();
        _httpClient = httpClient;
    }

    public async Task<WechatPayResult<TRes>> SendAsync<TRes>(IWechatPayMessage<TRes> apiMessage, WechatPayMerchant wechatPayMerchant)
    {
        WechatPayResult<TRes> wechatPayResult = new WechatPayResult<TRes>();
        string fullUrl = apiMessage.GetHost() + apiMessage.GetUrl();
        string httpBody = "";
        if (apiMessage.GetHttpMethod() != HttpMethod.Get)
        {
            // The runtime type is used so that the concrete message's properties are written.
            // Relaxed escaping leaves Chinese text unescaped, and the string produced here is
            // exactly what gets signed and sent.
            httpBody = JsonSerializer.Serialize(apiMessage, apiMessage.GetType(), new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            });
        }
        // The request id is a new GUID written as 32 hex digits without hyphens.
        var message = new WechatPayHttpRequestMessageRequest(
            apiMessage.GetHttpMethod(),
            fullUrl, Guid.NewGuid().ToString("N"),
            "zh-CN",
            httpBody
        );
        message.AddSignHeader(wechatPayMerchant.CreateSignHeader(message));

        var httpRequestMessage = message.GetMessage();
        httpRequestMessage.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        httpRequestMessage.Headers.UserAgent.Add(new ProductInfoHeaderValue("dotnet", "6.0"));
        _logger.LogInformation($"{apiMessage.GetHttpMethod()} {httpRequestMessage.RequestUri} {httpBody}");

        var res = await _httpClient.SendAsync(httpRequestMessage);
        string resString = await res.Content.ReadAsStringAsync();
        _logger.LogInformation("获取到结果: " + resString + " From " + httpRequestMessage.Method + " " + httpRequestMessage.RequestUri);
        wechatPayResult.StatusCode = res.StatusCode;
        wechatPayResult.RawResString = resString;
        // Only 200 is parsed as TRes. Any other status with a body goes to the error branch; an
        // empty body, such as a 204's, leaves Data and BizCode unset.
        if (res.StatusCode == HttpStatusCode.OK)
        {
            // Default options match by the exact JsonPropertyName names, and a 200 with an empty
            // or invalid body throws JsonException here.
            wechatPayResult.Data = JsonSerializer.Deserialize<TRes>(resString);
        }
        else if (!string.IsNullOrEmpty(resString))
        {
            // Deserialize still throws JsonException on a non-JSON body.
            ErrorData? errorData = JsonSerializer.Deserialize<ErrorData>(resString);
            if (errorData is not null)
            {
                wechatPayResult.BizCode = errorData.Code;
                wechatPayResult.BizMessage = errorData.Message;
            }
        }
        // RequestId is read back from the Request-ID header set in the wrapper.
        wechatPayResult.RequestId = message.RequestId;
        wechatPayResult.Timestamp = message.Timestamp;
        wechatPayResult.NonceStr = message.NonceStr;
        return wechatPayResult;
    }

    public class ErrorData
    {
        [JsonPropertyName("code")]
        public string Code { get; set; }
        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
