using System.Net;
using Sellaro.WechatPay.Pay;
using Sellaro.WechatPay.Refund;

namespace Sellaro.WechatPay.Tests;

[Collection(StandInCollection.Name)]
public class MainlandTests(StandInFixture standIn)
{
    public static PayTransactionsJsapiMessage Order(string outTradeNo) => new()
    {
        Appid = StandInFixture.AppId,
        Mchid = StandInFixture.MchId,
        Description = "测试商品",
        OutTradeNo = outTradeNo,
        NotifyUrl = "https://example.com/notify",
        Amount = new Amount { Total = 100, Currency = "CNY" },
        Payer = new Payer { Openid = "oUpF8uMuAJO_M2pxb1Q9zNjWeS6o" },
    };

    /// <summary>
    /// Returns the out_trade_no, since the mainland refund messages find the order by it.
    /// </summary>
    async Task<string> PlacePaidOrder() => (await standIn.PlacePaidOrder(Order)).OutTradeNo;

    /// <summary>
    /// Total is fixed at 100 to match Order; refund chooses how much of it goes back.
    /// </summary>
    static RefundDomesticRefundsMessage Refund(string outTradeNo, string outRefundNo, int refund) => new()
    {
        OutTradeNo = outTradeNo,
        OutRefundNo = outRefundNo,
        Reason = "退货",
        NotifyUrl = "https://example.com/refund",
        Amount = new RefundAmount { Refund = refund, Total = 100, Currency = "CNY" },
    };

    [Fact]
    public async Task Placing_a_jsapi_order_returns_a_prepay_id()
    {
        var result = await standIn.SendAsync(Order(StandInFixture.NewOrderNo()));

        Assert.Equal(HttpStatusCode.OK, result.Validate("order").StatusCode);
        Assert.StartsWith("wx", result.Data!.PrepayId);
    }

    [Fact]
    public async Task Querying_by_out_trade_no_returns_the_unpaid_order_or_404()
    {
        var outTradeNo = StandInFixture.NewOrderNo();
        await standIn.SendAsync(Order(outTradeNo));

        var order = (await standIn.SendAsync(new PayTransactionsOutTradeNoMessage { Mchid = StandInFixture.MchId, OutTradeNo = outTradeNo }))
            .Validate("query").Data!;
        var unknown = await standIn.SendAsync(new PayTransactionsOutTradeNoMessage { Mchid = StandInFixture.MchId, OutTradeNo = "UNKNOWN0001" });

        // An order never paid has no transaction_id and stays NOTPAY.
        Assert.Equal((outTradeNo, StandInFixture.AppId, "NOTPAY", null), (order.OutTradeNo, order.Appid, order.TradeState, order.TransactionId));
        Assert.Equal((HttpStatusCode.NotFound, "ORDER_NOT_EXIST"), (unknown.StatusCode, unknown.BizCode));
        // Validate still throws on the business code even when 404 is an allowed status.
        Assert.Throws<WechatPayExceptionException>(() => unknown.Validate("query", HttpStatusCode.NotFound));
    }

    [Fact]
    public async Task Querying_by_transaction_id_returns_the_paid_order()
    {
        var paid = await standIn.PlacePaidOrder(Order);
        var (outTradeNo, transactionId) = (paid.OutTradeNo, paid.TransactionId!);

        var order = (await standIn.SendAsync(new PayTransactionsIdMessage { Mchid = StandInFixture.MchId, TransactionId = transactionId }))
            .Validate("query").Data!;

        Assert.Equal((outTradeNo, transactionId, "SUCCESS"), (order.OutTradeNo, order.TransactionId, order.TradeState));
        Assert.NotNull(order.SuccessTime);
    }

    [Fact]
    public async Task Creating_a_refund_reads_the_reply_into_the_refund_response()
    {
        var outTradeNo = await PlacePaidOrder();

        var refund = (await standIn.SendAsync(Refund(outTradeNo, "R" + outTradeNo, 40))).Validate("refund").Data!;
        // Read without Validate; once any part is refunded, 40 of 100 here, the order's
        // trade_state turns to REFUND.
        var order = (await standIn.SendAsync(new PayTransactionsOutTradeNoMessage { Mchid = StandInFixture.MchId, OutTradeNo = outTradeNo })).Data!;

        Assert.False(string.IsNullOrEmpty(refund.RefundId));
        Assert.Equal((RefundDomesticRefundsResponse.STATUS_SUCCESS, RefundDomesticRefundsResponse.Channel_ORIGINAL), (refund.Status, refund.Channel));
        // The response amounts are longs, hence 100L and 40L.
        Assert.Equal((100L, 40L, "CNY"), (refund.Amount.Total, refund.Amount.Refund, refund.Amount.Currency));
        Assert.Equal("REFUND", order.TradeState);
    }

    [Fact]
    public async Task Querying_a_refund_returns_the_stored_refund_or_404()
    {
        var outTradeNo = await PlacePaidOrder();
        // Refunds the whole 100.
        var created = (await standIn.SendAsync(Refund(outTradeNo, "R" + outTradeNo, 100))).Validate("refund").Data!;

        var refund = (await standIn.SendAsync(new RefundDomesticRefundsGetByOutRefundNoMessage { OutRefundNo = "R" + outTradeNo }))
            .Validate("refund query").Data!;
        var unknown = await standIn.SendAsync(new RefundDomesticRefundsGetByOutRefundNoMessage { OutRefundNo = "UNKNOWN0001" });

        Assert.Equal((created.RefundId, outTradeNo, RefundDomesticRefundsResponse.Channel_ORIGINAL, 100L),
            (refund.RefundId, refund.OutTradeNo, refund.Channel, refund.Amount.Refund));
        Assert.Equal((HttpStatusCode.NotFound, "RESOURCE_NOT_EXISTS"), (unknown.StatusCode, unknown.BizCode));
    }

    [Fact]
    public async Task A_refund_of_an_unpaid_order_or_beyond_what_is_left_is_refused()
    {
        var unpaid = StandInFixture.NewOrderNo();
        await standIn.SendAsync(Order(unpaid));
        // The first refund of 60 leaves 40 of 100, so a further 50 goes beyond what is left; the A
        // and B prefixes keep the two out_refund_no apart.
        var paid = await PlacePaidOrder();
        (await standIn.SendAsync(Refund(paid, "A" + paid, 60))).Validate("first refund");

        var ofUnpaid = await standIn.SendAsync(Refund(unpaid, "R" + unpaid, 10));
        var beyondLeft = await standIn.SendAsync(Refund(paid, "B" + paid, 50));

        // Both refusals give 400 with INVALID_REQUEST, the unpaid order having nothing to refund.
        Assert.Equal((HttpStatusCode.BadRequest, "INVALID_REQUEST"), (ofUnpaid.StatusCode, ofUnpaid.BizCode));
        Assert.Equal((HttpStatusCode.BadRequest, "INVALID_REQUEST"), (beyondLeft.StatusCode, beyondLeft.BizCode));
    }
}
