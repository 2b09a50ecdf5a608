using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Refund;

/// <summary>
/// 金额信息
/// </summary>
public class RefundResAmount
{
    /// <summary>
    /// 订单金额
    /// </summary>
    [Display(Name = "订单金额")]
    [JsonPropertyName("total")]
    public long Total { get; set; }

    /// <summary>
    /// 退款金额
    /// </summary>
    [Display(Name = "退款金额")]
    [JsonPropertyName("refund")]
    public long Refund { get; set; }

    /// <summary>
    /// 退款出资账户及金额
    /// </summary>
    [Display(Name = "退款出资账户及金额")]
    [JsonPropertyName("from")]
    public List<RefundSourceAmount> From { get; set; } = null!;

    /// <summary>
    /// 用户支付金额
    /// </summary>
    [Display(Name = "用户支付金额")]
    [JsonPropertyName("payer_total")]
    public long PayerTotal { get; set; }

    /// <summary>
    /// 用户退款金额
    /// </summary>
    [Display(Name = "用户退款金额")]
    [JsonPropertyName("payer_refund")]
    public long PayerRefund { get; set; }

    /// <summary>
    /// 应结退款金额
    /// </summary>
    [Display(Name = "应结退款金额")]
    [JsonPropertyName("settlement_refund")]
    public long SettlementRefund { get; set; }

    /// <summary>
    /// 应结订单金额
    /// </summary>
    [Display(Name = "应结订单金额")]
    [JsonPropertyName("settlement_total")]
    public long SettlementTotal { get; set; }

    /// <summary>
    /// 优惠退款金额
    /// </summary>
    [Display(Name = "优惠退款金额")]
    [JsonPropertyName("discount_refund")]
    public long DiscountRefund { get; set; }

    /// <summary>
    /// 退款币种
    /// </summary>
    [Display(Name = "退款币种")]
    [JsonPropertyName("currency")]
    public string Currency { get; set; } = null!;

    /// <summary>
    /// 手续费退款金额
    /// </summary>
    [Display(Name = "手续费退款金额")]
    [JsonPropertyName("refund_fee")]
    public long? RefundFee { get; set; }
}
