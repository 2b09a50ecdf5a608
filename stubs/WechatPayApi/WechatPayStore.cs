// Part of the stand-in for the WeChat Pay v3 API; no part of the library.
using System.Collections.Concurrent;
using System.Globalization;
using System.Text.Json.Nodes;

namespace WechatPayApi;

/// <summary>
/// The stand-in's orders and refunds, kept in memory. An order stays NOTPAY until Pay is called.
/// </summary>
public class WechatPayStore
{
    readonly ConcurrentDictionary<string, Order> _orders = new();
    readonly ConcurrentDictionary<string, Refund> _refunds = new();
    long _sequence;

    /// <summary>
    /// Stores an order placed with this out_trade_no, or returns the one already stored.
    /// </summary>
    public Order AddOrder(JsonObject body, bool global) =>
        _orders.GetOrAdd(body["out_trade_no"]!.ToString(), _ => new Order(body, global, NewId("wx")));

    public Order? FindOrder(bool global, string? outTradeNo, string? transactionId = null)
    {
        var order = outTradeNo is not null
            ? _orders.GetValueOrDefault(outTradeNo)
            : _orders.Values.FirstOrDefault(o => o.TransactionId is not null && o.TransactionId == transactionId);
        return order?.Global == global ? order : null;
    }

    public Refund? FindRefund(bool global, string outRefundNo) =>
        _refunds.GetValueOrDefault(outRefundNo) is { } refund && refund.Order.Global == global ? refund : null;

    /// <summary>
    /// Pays an unpaid order, as its payer would. The stand-in never calls this itself: only a
    /// test's own code does.
    /// </summary>
    public Order Pay(string outTradeNo)
    {
        var order = _orders[outTradeNo];
        lock (order)
        {
            if (order.TradeState == "NOTPAY")
            {
                order.TransactionId = NewId("42");
                order.SuccessTime = Now();
                order.TradeState = "SUCCESS";
            }
        }
        return order;
    }

    /// <summary>
    /// Refunds part or all of a paid order. Returns the refund, or the reason it is refused.
    /// </summary>
    public (Refund? Refund, string? Refused) AddRefund(Order order, JsonObject body)
    {
        var outRefundNo = body["out_refund_no"]!.ToString();
        var amount = body["amount"]!["refund"]!.GetValue<long>();
        lock (order)
        {
            if (_refunds.TryGetValue(outRefundNo, out var existing))
                return (existing, null);
            if (order.TransactionId is null)
                return (null, "订单未支付");
            if (amount > order.Total - order.Refunded)
                return (null, "退款金额超过订单可退金额");
            order.Refunded += amount;
            order.TradeState = "REFUND";
            return (_refunds[outRefundNo] = new Refund(body, order, NewId("50"), amount, Now()), null);
        }
    }

    string NewId(string prefix) =>
        $"{prefix}{DateTime.UtcNow:yyyyMMddHHmmss}{Interlocked.Increment(ref _sequence):D8}";

    static string Now() =>
        DateTimeOffset.UtcNow.ToOffset(TimeSpan.FromHours(8)).ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
}

public class Order(JsonObject body, bool global, string prepayId)
{
    public JsonObject Body { get; } = body;
    public bool Global { get; } = global;
    public string PrepayId { get; } = prepayId;
    public string OutTradeNo => Body["out_trade_no"]!.ToString();
    public long Total => Body["amount"]!["total"]!.GetValue<long>();
    public string TradeState { get; set; } = "NOTPAY";
    public string? TransactionId { get; set; }
    public string? SuccessTime { get; set; }
    public long Refunded { get; set; }
}

public record Refund(JsonObject Body, Order Order, string RefundId, long Amount, string Time);
