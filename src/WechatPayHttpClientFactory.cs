/*
 * Hands out WechatPayHttpClient instances, each wrapping a new HttpClient from
 * IHttpClientFactory's default configuration and sharing the injected logger factory.
 */
using Microsoft.Extensions.Logging;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Sellaro.WechatPay;

public class WechatPayHttpClientFactory : IWechatPayHttpClientFactory
{
    private readonly ILoggerFactory _loggerFactory;
    private readonly IHttpClientFactory _httpClientFactory;

    public WechatPayHttpClientFactory(IHttpClientFactory httpClientFactory, ILoggerFactory loggerFactory)
    {
        _httpClientFactory = httpClientFactory;
        _loggerFactory = loggerFactory;
    }
    /// <summary>
    /// Every call builds a new wrapper around a new HttpClient, and nothing is cached here.
    /// </summary>
    public WechatPayHttpClient CreateClient()
    {
        var httpClient = _httpClientFactory.CreateClient();
        return new WechatPayHttpClient(httpClient, _loggerFactory);
    }
}
