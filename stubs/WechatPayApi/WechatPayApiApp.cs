// Stand-in for the WeChat Pay v3 API, for tests and the example; no part of the library.
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Nodes;

namespace WechatPayApi;

/// <summary>
/// The nine paths that the library's messages call, behind the signature check.
/// </summary>
public static class WechatPayApiApp
{
    static readonly string[] OrderFields = ["appid", "mchid", "description", "out_trade_no", "notify_url", "amount.total", "payer.openid"];
    static readonly string[] RefundFields = ["out_refund_no", "amount.refund"];

    /// <summary>
    /// Builds the stand-in. Without a certificate it loads the PEM file that --merchant-cert names.
    /// </summary>
    public static WebApplication Create(string[] args, X509Certificate2? merchantCertificate = null)
    {
        var builder = WebApplication.CreateBuilder(args);
        merchantCertificate ??= X509CertificateLoader.LoadCertificateFromFile(
            builder.Configuration["merchant-cert"] ?? throw new ArgumentException("--merchant-cert FILE is required"));
        builder.Services.AddSingleton<WechatPayStore>();
        var app = builder.Build();
        app.Use(new SignatureCheck(merchantCertificate).InvokeAsync);

        app.MapPost("/v3/pay/transactions/jsapi", (JsonObject body, WechatPayStore store) =>
            PlaceOrder(store, body, false, OrderFields));
        app.MapPost("/v3/global/transactions/jsapi", (JsonObject body, WechatPayStore store) =>
            PlaceOrder(store, body, true, [.. OrderFields, "trade_type"]));
        app.MapGet("/v3/pay/transactions/out-trade-no/{no}", (string no, WechatPayStore store) =>
            OrderView(store.FindOrder(false, no), MainlandOrder));
        app.MapGet("/v3/pay/transactions/id/{id}", (string id, WechatPayStore store) =>
            OrderView(store.FindOrder(false, null, id), MainlandOrder));
        app.MapGet("/v3/global/transactions/out-trade-no/{no}", (string no, WechatPayStore store) =>
            OrderView(store.FindOrder(true, no), GlobalOrder));
        app.MapPost("/v3/refund/domestic/refunds", (JsonObject body, WechatPayStore store) =>
            CreateRefund(store, body, false, DomesticRefund));
        app.MapPost("/v3/global/refunds", (JsonObject body, WechatPayStore store) =>
            CreateRefund(store, body, true, GlobalRefundCreated));
        app.MapGet("/v3/refund/domestic/refunds/{no}", (string no, WechatPayStore store) =>
            RefundView(store.FindRefund(false, no), DomesticRefund));
        app.MapGet("/v3/global/refunds/out-refund-no/{no}", (string no, WechatPayStore store) =>
            RefundView(store.FindRefund(true, no), GlobalRefundQueried));
        return app;
    }

    static IResult PlaceOrder(WechatPayStore store, JsonObject body, bool global, string[] required) =>
        MissingField(body, required) ?? Results.Json(new { prepay_id = store.AddOrder(body, global).PrepayId });

    static IResult CreateRefund(WechatPayStore store, JsonObject body, bool global, Func<Refund, JsonObject> view)
    {
        if (MissingField(body, RefundFields) is { } missing)
            return missing;
        var order = store.FindOrder(global, body["out_trade_no"]?.ToString(), body["transaction_id"]?.ToString());
        if (order is null)
            return Error(StatusCodes.Status404NotFound, "RESOURCE_NOT_EXISTS", "订单不存在");
        var (refund, refused) = store.AddRefund(order, body);
        return refund is null ? Error(StatusCodes.Status400BadRequest, "INVALID_REQUEST", refused!) : Results.Json(view(refund));
    }

    static IResult OrderView(Order? order, Func<Order, JsonObject> view) =>
        order is null ? Error(StatusCodes.Status404NotFound, "ORDER_NOT_EXIST", "订单不存在") : Results.Json(view(order));

    static IResult RefundView(Refund? refund, Func<Refund, JsonObject> view) =>
        refund is null ? Error(StatusCodes.Status404NotFound, "RESOURCE_NOT_EXISTS", "退款单不存在") : Results.Json(view(refund));

    static JsonObject MainlandOrder(Order order)
    {
        var view = Pick(order.Body, "appid", "mchid", "out_trade_no", "attach");
        view["trade_type"] = "JSAPI";
        return AddState(view, order, "transaction_id");
    }

    static JsonObject GlobalOrder(Order order) => AddState(
        Pick(order.Body, "mchid", "appid", "sp_mchid", "sub_mchid", "sp_appid", "sub_appid", "out_trade_no", "attach", "trade_type", "payer", "amount"),
        order, "id");

    static JsonObject AddState(JsonObject view, Order order, string idField)
    {
        view["trade_state"] = order.TradeState;
        view["trade_state_desc"] = order.TradeState switch { "NOTPAY" => "订单未支付", "REFUND" => "转入退款", _ => "支付成功" };
        if (order.TransactionId is null)
            return view;
        view[idField] = order.TransactionId;
        // bank_type is always OTHERS here; WeChat Pay reports the bank that actually paid.
        view["bank_type"] = "OTHERS";
        view["success_time"] = order.SuccessTime;
        return view;
    }

    static JsonObject DomesticRefund(Refund refund)
    {
        var view = RefundState(refund);
        view["user_received_account"] = "支付用户零钱";
        view["refund_id"] = refund.RefundId;
        view["funds_account"] = refund.Body["funds_account"]?.DeepClone();
        var total = refund.Order.Total;
        view["amount"] = new JsonObject
        {
            ["total"] = total, ["refund"] = refund.Amount, ["from"] = From(refund),
            ["payer_total"] = total, ["payer_refund"] = refund.Amount,
            ["settlement_total"] = total, ["settlement_refund"] = refund.Amount,
            ["discount_refund"] = 0, ["currency"] = Currency(refund),
        };
        view["promotion_detail"] = new JsonArray();
        return view;
    }

    static JsonObject GlobalRefundCreated(Refund refund) => new()
    {
        ["id"] = refund.RefundId,
        ["create_time"] = refund.Time,
        ["amount"] = new JsonObject
        {
            ["refund"] = refund.Amount, ["currency"] = Currency(refund),
            ["payer_refund"] = refund.Amount, ["payer_currency"] = Currency(refund),
            ["settlement_refund"] = refund.Amount, ["settlement_currency"] = Currency(refund),
            // The stand-in settles in the order's own currency, so the rate (times 10^8) is 1.
            ["exchange_rate"] = new JsonObject { ["type"] = "SETTLEMENT_RATE", ["rate"] = 100000000, ["from"] = From(refund) },
        },
        ["detail"] = new JsonArray(),
    };

    static JsonObject GlobalRefundQueried(Refund refund)
    {
        var view = RefundState(refund);
        view["id"] = refund.RefundId;
        view["recv_account"] = "支付用户零钱";
        view["fund_source"] = refund.Body["source"]?.DeepClone();
        return view;
    }

    /// <summary>
    /// Every refund reads SUCCESS at once, with success_time equal to create_time; WeChat Pay
    /// reports a new refund as PROCESSING until it settles.
    /// </summary>
    static JsonObject RefundState(Refund refund) => new()
    {
        ["out_refund_no"] = refund.Body["out_refund_no"]!.DeepClone(),
        ["transaction_id"] = refund.Order.TransactionId,
        ["out_trade_no"] = refund.Order.OutTradeNo,
        ["channel"] = "ORIGINAL",
        ["status"] = "SUCCESS",
        ["create_time"] = refund.Time,
        ["success_time"] = refund.Time,
    };

    static JsonNode From(Refund refund) => refund.Body["amount"]!["from"]?.DeepClone() ?? new JsonArray();

    static string Currency(Refund refund) =>
        refund.Body["amount"]!["currency"]?.ToString() ?? refund.Order.Body["amount"]!["currency"]?.ToString() ?? "CNY";

    static JsonObject Pick(JsonObject source, params string[] names)
    {
        var view = new JsonObject();
        foreach (var name in names)
            if (source[name] is { } value)
                view[name] = value.DeepClone();
        return view;
    }

    /// <summary>
    /// 400 PARAM_ERROR for the first of the dotted paths that the body lacks.
    /// </summary>
    static IResult? MissingField(JsonObject body, string[] paths)
    {
        foreach (var path in paths)
        {
            JsonNode? node = body;
            foreach (var name in path.Split('.'))
                node = (node as JsonObject)?[name];
            if (node is null)
                return Error(StatusCodes.Status400BadRequest, "PARAM_ERROR", $"缺少参数 {path}",
                    new { field = path, value = "", issue = "必填参数缺失", location = "body" });
        }
        return null;
    }

    static IResult Error(int status, string code, string message, object? detail = null) =>
        Results.Json(detail is null ? new { code, message } : new { code, message, detail }, statusCode: status);
}
