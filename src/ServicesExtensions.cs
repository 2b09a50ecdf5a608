/*
 * Registers the default HttpClient factory and a scoped WechatPayHttpClientFactory, so each DI
 * scope gets its own factory instance.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Sellaro.WechatPay;

public static class ServicesExtensions
{
    public static IServiceCollection AddWechatPay(this IServiceCollection services)
    {
        services.AddHttpClient();
        services.AddScoped<IWechatPayHttpClientFactory, WechatPayHttpClientFactory>();
        return services;
    }
}
