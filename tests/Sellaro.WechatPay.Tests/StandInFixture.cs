using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using WechatPayApi;

namespace Sellaro.WechatPay.Tests;

/// <summary>
/// One stand-in for the WeChat Pay API on 127.0.0.1, and the library joined to it as the example
/// joins it: AddWechatPay, the redirect handler, LoadPfxFile and a WechatPayMerchant.
/// </summary>
public sealed class StandInFixture : IAsyncLifetime
{
    public const string MchId = "1900000001";
    public const string AppId = "wxd678efh567hg6787";
    WebApplication _standIn = null!;
    ServiceProvider _services = null!;

    public RSA Key { get; private set; } = null!;
    public WechatPayMerchant Merchant { get; private set; } = null!;
    public string SerialNo { get; private set; } = null!;
    public WechatPayStore Store => _standIn.Services.GetRequiredService<WechatPayStore>();

    public async Task InitializeAsync()
    {
        // Key is loaded back from a PKCS#12 export through LoadPfxFile, the same way the example
        // loads its key.
        using var certificateKey = RSA.Create(2048);
        using var certificate = TestKeys.CreateCertificate(certificateKey);
        SerialNo = certificate.SerialNumber;
        Key = WechatPayUtil.LoadPfxFile(TestKeys.WriteTempFile(certificate.Export(X509ContentType.Pkcs12, "secret")), "secret");
        Merchant = new WechatPayMerchant(Key, MchId, SerialNo);

        var publicCertificate = X509CertificateLoader.LoadCertificate(certificate.Export(X509ContentType.Cert));
        // Port 0 lets the system pick a free port, and Urls then gives the bound address for the
        // redirect handler.
        _standIn = WechatPayApiApp.Create(["--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default", "Warning"], publicCertificate);
        await _standIn.StartAsync();

        var services = new ServiceCollection().AddWechatPay();
        services.ConfigureHttpClientDefaults(client =>
            client.AddHttpMessageHandler(() => new StandInRedirectHandler(new Uri(_standIn.Urls.First()))));
        _services = services.BuildServiceProvider();
    }

    public async Task<WechatPayResult<TRes>> SendAsync<TRes>(IWechatPayMessage<TRes> message, WechatPayMerchant? merchant = null)
    {
        // One scope per call, as the example does.
        using var scope = _services.CreateScope();
        var client = scope.ServiceProvider.GetRequiredService<IWechatPayHttpClientFactory>().CreateClient();
        return await client.SendAsync(message, merchant ?? Merchant);
    }

    /// <summary>
    /// Places the order that the message builds for a new out_trade_no, then pays it on the stand-in.
    /// </summary>
    public async Task<Order> PlacePaidOrder<TRes>(Func<string, IWechatPayMessage<TRes>> order)
    {
        var outTradeNo = NewOrderNo();
        (await SendAsync(order(outTradeNo))).Validate("order");
        return Store.Pay(outTradeNo);
    }

    /// <summary>
    /// T plus 20 hex digits of a new GUID, 21 characters, so each test has its own order.
    /// </summary>
    public static string NewOrderNo() => "T" + Guid.NewGuid().ToString("N")[..20];

    public async Task DisposeAsync()
    {
        await _services.DisposeAsync();
        await _standIn.DisposeAsync();
    }
}

[CollectionDefinition(Name)]
public class StandInCollection : ICollectionFixture<StandInFixture>
{
    public const string Name = "stand-in";
}
