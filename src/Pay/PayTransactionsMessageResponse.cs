/*
 * Models the order record returned by both order queries: PayTransactionsIdMessage and
 * PayTransactionsOutTradeNoMessage each declare it as their result type. Fields map from
 * snake_case JSON names through JsonPropertyName. TradeState arrives as a plain string, to be
 * compared against codes such as SUCCESS or NOTPAY. The attributes mirror the request classes,
 * with the same 6-to-32 rule on OutTradeNo and 1-to-32 on Appid and Mchid.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Pay;

/// <summary>
/// The Required attributes here are DataAnnotations, which System.Text.Json does not consult while
/// deserializing. A response that lacks trade_state still produces an object, with TradeState left
/// null despite its non-nullable type, because the = null! initializers only silence nullable
/// warnings. These attributes take effect only when the object passes through a DataAnnotations
/// validator. Fields that may be absent are typed as nullable: TransactionId, TradeType, BankType,
/// Attach and SuccessTime. SuccessTime is a DateTime?, so a missing field leaves it null, while a
/// string that System.Text.Json cannot parse as a date makes deserialization throw.
/// </summary>
public class PayTransactionsMessageResponse
{
    /// <summary>
    /// 应用ID
    /// </summary>
    [Display(Name = "应用ID")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("appid")]
    public string Appid { get; set; } = null!;

    /// <summary>
    /// 直连商户号
    /// </summary>
    [Display(Name = "直连商户号")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("mchid")]
    public string Mchid { get; set; } = null!;

    /// <summary>
    /// 商户订单号
    /// </summary>
    [Display(Name = "商户订单号")]
    [StringLength(32, MinimumLength = 6, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("out_trade_no")]
    public string OutTradeNo { get; set; } = null!;

    /// <summary>
    /// 微信支付订单号
    /// </summary>
    [Display(Name = "微信支付订单号")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("transaction_id")]
    public string? TransactionId { get; set; }

    /// <summary>
    /// 交易类型
    /// </summary>
    [Display(Name = "交易类型")]
    [StringLength(16, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("trade_type")]
    public string? TradeType { get; set; }

    /// <summary>
    /// 交易状态
    /// SUCCESS：支付成功
    /// REFUND：转入退款
    /// NOTPAY：未支付
    /// CLOSED：已关闭
    /// REVOKED：已撤销（仅付款码支付会返回）
    /// USERPAYING：用户支付中（仅付款码支付会返回）
    /// PAYERROR：支付失败（仅付款码支付会返回）
    /// </summary>
    [Display(Name = "交易状态")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("trade_state")]
    public string TradeState { get; set; } = null!;

    /// <summary>
    /// 交易状态描述
    /// </summary>
    [Display(Name = "交易状态描述")]
    [StringLength(256, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("trade_state_desc")]
    public string TradeStateDesc { get; set; } = null!;

    /// <summary>
    /// 付款银行
    /// </summary>
    [Display(Name = "付款银行")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("bank_type")]
    public string? BankType { get; set; }

    /// <summary>
    /// 附加数据
    /// </summary>
    [Display(Name = "附加数据")]
    [StringLength(128, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("attach")]
    public string? Attach { get; set; }

    /// <summary>
    /// 支付完成时间
    /// </summary>
    [Display(Name = "支付完成时间")]
    [JsonPropertyName("success_time")]
    public DateTime? SuccessTime { get; set; }
}
