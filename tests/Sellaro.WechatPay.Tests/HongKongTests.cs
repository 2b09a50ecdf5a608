using System.Net;
using Sellaro.WechatPay.Global;

namespace Sellaro.WechatPay.Tests;

[Collection(StandInCollection.Name)]
public class HongKongTests(StandInFixture standIn)
{
    /// <summary>
    /// Hong Kong orders set trade_type themselves; the global path requires it on top of the
    /// mainland fields.
    /// </summary>
    public static GlobalTransactionsJsapiMessage Order(string outTradeNo) => new()
    {
        Appid = StandInFixture.AppId,
        Mchid = StandInFixture.MchId,
        Description = "Milk tea",
        OutTradeNo = outTradeNo,
        NotifyUrl = "https://example.com/notify",
        TradeType = "JSAPI",
        Amount = new Amount { Total = 500, Currency = "HKD" },
        Payer = new Payer { Openid = "oUpF8uMuAJO_M2pxb1Q9zNjWeS6o" },
    };

    /// <summary>
    /// Returns the transaction_id, since the global refund message finds the order by it.
    /// </summary>
    async Task<string> PlacePaidOrder() => (await standIn.PlacePaidOrder(Order)).TransactionId!;

    /// <summary>
    /// Refunds 200 of the 500 that Order places, all 200 drawn from the AVAILABLE fund source.
    /// </summary>
    static GlobalRefundsMessage Refund(string transactionId, string outRefundNo) => new()
    {
        Mchid = StandInFixture.MchId,
        Appid = StandInFixture.AppId,
        TransactionId = transactionId,
        OutRefundNo = outRefundNo,
        Reason = "Returned",
        Notify_url = "https://example.com/refund",
        Amount = new RefundAmount { Refund = 200, Total = 500, Currency = "HKD", From = [new RefundSourceAmount { FundSource = "AVAILABLE", Amount = 200 }] },
    };

    [Fact]
    public async Task Placing_a_jsapi_order_returns_a_prepay_id()
    {
        var result = (await standIn.SendAsync(Order(StandInFixture.NewOrderNo()))).Validate("order");

        Assert.StartsWith("wx", result.Data!.PrepayId);
    }

    [Fact]
    public async Task Querying_an_order_returns_the_stored_order()
    {
        var paid = await standIn.PlacePaidOrder(Order);
        var (outTradeNo, transactionId) = (paid.OutTradeNo, paid.TransactionId);

        var query = new GlobalTransactionsOutTradeNoMessage { Mchid = StandInFixture.MchId, OutTradeNo = outTradeNo };
        var order = (await standIn.SendAsync(query)).Validate("query").Data!;

        // The query message must also pass its own data-annotation checks.
        Assert.Empty(ValidationTests.Validate(query));
        Assert.Equal((transactionId, "SUCCESS", outTradeNo), (order.Id, order.TradeState, order.OutTradeNo));
        Assert.Equal(("oUpF8uMuAJO_M2pxb1Q9zNjWeS6o", 500, "HKD"), (order.Payer!.Openid, order.Amount!.Total, order.Amount.Currency));
    }

    [Fact]
    public async Task Creating_a_refund_returns_its_amount_with_the_exchange_rate()
    {
        var transactionId = await PlacePaidOrder();

        // The refund number is built from the transaction_id, so each test run gets its own.
        var refund = (await standIn.SendAsync(Refund(transactionId, "R" + transactionId))).Validate("refund").Data!;

        Assert.False(string.IsNullOrEmpty(refund.Id));
        Assert.True(DateTimeOffset.TryParse(refund.CreateTime, out _));
        Assert.Equal((200, "HKD"), (refund.Amount.Refund, refund.Amount.Currency));
        Assert.NotNull(refund.Amount.ExchangeRate.Rate);
        // ExchangeRate.From echoes the amount.from sent in the request.
        Assert.Equal(("AVAILABLE", 200), (refund.Amount.ExchangeRate.From[0].FundSource, refund.Amount.ExchangeRate.From[0].Amount));
    }

    [Fact]
    public async Task Querying_a_refund_returns_the_stored_refund_or_404()
    {
        var transactionId = await PlacePaidOrder();
        var created = (await standIn.SendAsync(Refund(transactionId, "R" + transactionId))).Validate("refund").Data!;

        var refund = (await standIn.SendAsync(new GlobalRefundsOutRefundNoMessage { Mchid = StandInFixture.MchId, OutRefundNo = "R" + transactionId }))
            .Validate("refund query").Data!;
        var unknown = await standIn.SendAsync(new GlobalRefundsOutRefundNoMessage { Mchid = StandInFixture.MchId, OutRefundNo = "UNKNOWN0001" });

        Assert.Equal((created.Id, transactionId, "SUCCESS"), (refund.Id, refund.TransactionId, refund.Status));
        // An unknown out_refund_no gives 404, and its code is read into BizCode.
        Assert.Equal((HttpStatusCode.NotFound, GlobalRefundsOutRefundNoResponse.RESOURCE_NOT_EXISTS), (unknown.StatusCode, unknown.BizCode));
    }
}
