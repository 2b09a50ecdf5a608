/*
 * Builds a GET query for one order by its WeChat Pay order number, and the answer is a
 * PayTransactionsMessageResponse. The host comes from PayMessageBase. GetUrl puts both required
 * values, each 1 to 32 characters, into the path and the query.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Pay;

/// <summary>
/// 微信支付订单号查询订单
/// https://pay.weixin.qq.com/doc/v3/merchant/4012791899
/// 接口链接：GET https://api.mch.weixin.qq.com/v3/pay/transactions/id/{transaction_id}?mchid={mchid}
/// </summary>
public class PayTransactionsIdMessage : PayMessageBase, IWechatPayMessage<PayTransactionsMessageResponse>
{
    /// <summary>
    /// 直连商户号
    /// </summary>
    [Display(Name = "直连商户号")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("mchid")]
    public string Mchid { get; set; } = null!;

    /// <summary>
    /// 微信支付订单号
    /// </summary>
    [Display(Name = "微信支付订单号")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("transaction_id")]
    public string TransactionId { get; set; } = null!;

    /// <summary>
    /// TransactionId becomes the last path segment and Mchid the mchid query value, both inserted
    /// as given. For example, TransactionId "T1" and Mchid "M1" give
    /// /v3/pay/transactions/id/T1?mchid=M1.
    /// </summary>
    public string GetUrl() => $"/v3/pay/transactions/id/{TransactionId}?mchid={Mchid}";

    public HttpMethod GetHttpMethod() => HttpMethod.Get;
}
