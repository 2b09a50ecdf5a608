/*
 * Refund request that SendAsync posts to the China host. Because the method is POST, SendAsync
 * serializes this object by its runtime type, so each property with a JsonPropertyName goes into
 * the body unless it is null. The const fields and the Get methods are not serialized. The
 * DataAnnotations attributes are not checked by SendAsync, so callers that want the length and
 * required rules enforced must run a validator before sending.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Refund;

/// <summary>
/// Amount carries the refund total and the original order total as ints, and each is dropped from
/// the body if it is 0.
/// </summary>
public class RefundDomesticRefundsMessage : IWechatPayMessage<RefundDomesticRefundsResponse>
{
    /// <summary>
    /// The two values this request offers for FundsAccount; the response class lists more account
    /// codes.
    /// </summary>
    public const string FundsAccountAvailable = "AVAILABLE"; //可用余额账户
    public const string FundsAccountUnsettled = "UNSETTLED"; //未结算资金账户

    /// <summary>
    /// 微信订单号 
    /// 微信支付订单号
    /// 示例值：1217752501201407033233368018
    /// </summary>
    [Display(Name = "微信支付订单号")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("transaction_id")]
    public string TransactionId { get; set; }
    
    /// <summary>
    /// 商户订单号 
    /// </summary>
    [Display(Name = "商户订单号")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("out_trade_no")]
    public string OutTradeNo { get; set; }

    /// <summary>
    /// 商户退款单号
    /// 支持64个字符以内，只能包含字母、数字、连字符 “-”、下划线“_”。
    /// 示例值：600681482014609PPS2T7F
    /// </summary>
    [Display(Name = "商户退款单号")]
    [StringLength(64,  MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("out_refund_no")]
    public string OutRefundNo { get; set; }

    /// <summary>
    /// 退款原因
    /// </summary>
    [Display(Name = "退款原因")]
    [StringLength(80,  MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("reason")]
    public string Reason { get; set; }

    /// <summary>
    /// 退款结果回调url
    /// 示例值：https://weixin.qq.com/notify/
    /// </summary>
    [Display(Name = "退款结果回调url")]
    [StringLength(256,  MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("notify_url")]
    public string NotifyUrl { get; set; }

    /// <summary>
    /// 退款资金来源
    /// 仅针对老资金流商户使用
    /// </summary>
    [Display(Name = "退款资金来源")]
    [StringLength(256,  MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("funds_account")]
    public string FundsAccount { get; set; }

    /// <summary>
    /// 订单金额
    /// </summary>
    [Display(Name = "Order amount")]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("amount")]
    public RefundAmount Amount { get; set; }
    /// <summary>
    /// GetHost and GetUrl together form the full request URL, and only the path and query end up in
    /// the signed string.
    /// </summary>
    public string GetHost() => Constants.ChinaApiHost;
    public string GetUrl() => "/v3/refund/domestic/refunds";
    /// <summary>
    /// POST is what makes SendAsync serialize a body; with GET the body would be an empty string,
    /// and that empty string would be both signed and sent.
    /// </summary>
    public HttpMethod GetHttpMethod()=> HttpMethod.Post;

}
