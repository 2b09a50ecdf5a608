// Places a mainland JSAPI order through the library, signs the mini-program payment parameters
// and queries the order back. WECHATPAY_STANDIN_URL points it at the WeChat Pay stand-in.
// dotnet run --project example -- merchant.p12 PASSWORD MCHID SERIAL_NO APPID
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Sellaro.WechatPay;
using Sellaro.WechatPay.Pay;
using WechatPayApi;

// Wrong arguments exit with 2; 0 means both calls passed Validate.
if (args.Length != 5)
{
    Console.Error.WriteLine("usage: PFX_FILE PASSWORD MCHID SERIAL_NO APPID");
    return 2;
}
var (pfxFile, password, mchId, serialNo, appId) = (args[0], args[1], args[2], args[3], args[4]);
var standIn = Environment.GetEnvironmentVariable("WECHATPAY_STANDIN_URL") ?? "http://127.0.0.1:5080";

var services = new ServiceCollection().AddWechatPay();
services.ConfigureHttpClientDefaults(client => client.AddHttpMessageHandler(() => new StandInRedirectHandler(new Uri(standIn))));
using var provider = services.BuildServiceProvider();
using var scope = provider.CreateScope();
var client = scope.ServiceProvider.GetRequiredService<IWechatPayHttpClientFactory>().CreateClient();

var key = WechatPayUtil.LoadPfxFile(pfxFile, password);
var merchant = new WechatPayMerchant(key, mchId, serialNo);
// EX plus 14 digits of UTC time, so two runs within the same second reuse one out_trade_no.
var outTradeNo = "EX" + DateTime.UtcNow.ToString("yyyyMMddHHmmss");

var order = (await client.SendAsync(new PayTransactionsJsapiMessage
{
    Appid = appId,
    Mchid = mchId,
    Description = "Example order",
    OutTradeNo = outTradeNo,
    NotifyUrl = "https://example.com/wechatpay/notify",
    Amount = new Amount { Total = 100, Currency = "CNY" },
    Payer = new Payer { Openid = "oUpF8uMuAJO_M2pxb1Q9zNjWeS6o" },
}, merchant)).Validate("place order");
Console.WriteLine($"prepay_id: {order.Data!.PrepayId}");
// paySign covers the order result's own timestamp and nonce, signed with the key loaded from the
// PFX.
Console.WriteLine(JsonSerializer.Serialize(order.SignMiniprogPay(key, appId)));

var query = (await client.SendAsync(new PayTransactionsOutTradeNoMessage { Mchid = mchId, OutTradeNo = outTradeNo }, merchant))
    .Validate("query order");
Console.WriteLine($"trade_state: {query.Data!.TradeState}");
return 0;
