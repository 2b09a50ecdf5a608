using System.Net;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.Extensions.Logging.Abstractions;
using Sellaro.WechatPay.Pay;

namespace Sellaro.WechatPay.Tests;

[Collection(StandInCollection.Name)]
public class ResultTests(StandInFixture standIn)
{
    [Fact]
    public async Task The_stand_in_accepts_the_merchants_signature_and_refuses_another_key()
    {
        var message = MainlandTests.Order(StandInFixture.NewOrderNo());
        // The forged merchant keeps the right mchid and serial_no, so only the key differs.
        using var otherKey = RSA.Create(2048);

        var signed = await standIn.SendAsync(message);
        var forged = await standIn.SendAsync(message, new WechatPayMerchant(otherKey, StandInFixture.MchId, standIn.SerialNo));

        Assert.Equal(HttpStatusCode.OK, signed.StatusCode);
        Assert.Equal((HttpStatusCode.Unauthorized, "SIGN_ERROR"), (forged.StatusCode, forged.BizCode));
        // 401 is not an allowed status, so Validate throws.
        Assert.Throws<WechatPayExceptionException>(() => forged.Validate("order"));
    }

    [Fact]
    public async Task Validate_throws_for_a_status_not_allowed_or_a_business_code_and_the_error_body_reads()
    {
        var message = MainlandTests.Order(StandInFixture.NewOrderNo());
        message.Payer = new Payer();

        var result = await standIn.SendAsync(message);
        var error = JsonSerializer.Deserialize<WechatPayRes<WechatPayResParamError>>(result.RawResString!)!;

        // With no status allowed, the message names the status; with 400 allowed it still throws,
        // now naming the business code.
        Assert.Contains("BadRequest", Assert.Throws<WechatPayExceptionException>(() => result.Validate("order")).Message);
        Assert.Contains("PARAM_ERROR", Assert.Throws<WechatPayExceptionException>(() => result.Validate("order", HttpStatusCode.BadRequest)).Message);
        Assert.Equal(("PARAM_ERROR", "payer.openid", "body"), (error.Code, error.Detail.Field, error.Detail.Location));
        Assert.False(string.IsNullOrEmpty(error.Message));
    }

    [Fact]
    public async Task A_204_with_an_empty_body_gives_a_result()
    {
        var client = new WechatPayHttpClient(new HttpClient(new NoContentHandler()), NullLoggerFactory.Instance);

        var result = await client.SendAsync(new PayTransactionsOutTradeNoMessage { Mchid = StandInFixture.MchId, OutTradeNo = "ORDER000001" }, standIn.Merchant);

        Assert.Equal((HttpStatusCode.NoContent, null, ""), (result.StatusCode, result.BizCode, result.RawResString));
        // Validate returns the same result when nothing is wrong, and an empty body gives no
        // BizCode.
        Assert.Same(result, result.Validate("close", HttpStatusCode.NoContent));
    }

    class NoContentHandler : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(HttpStatusCode.NoContent));
    }
}
