/*
 * Builds a GET query for one order by the merchant's own order number, and the answer is the same
 * PayTransactionsMessageResponse as the query by WeChat Pay order number. The host comes from
 * PayMessageBase, and GetUrl carries both keys.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Pay;

/// <summary>
/// 商户订单号查询订单
/// https://pay.weixin.qq.com/doc/v3/merchant/4012791901
/// 接口链接：GET https://api.mch.weixin.qq.com/v3/pay/transactions/out-trade-no/{out_trade_no}?mchid={mchid}
/// </summary>
public class PayTransactionsOutTradeNoMessage : PayMessageBase, IWechatPayMessage<PayTransactionsMessageResponse>
{
    public HttpMethod GetHttpMethod() => HttpMethod.Get;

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
    /// OutTradeNo (6 to 32 characters) fills the path and Mchid fills the query. For example,
    /// OutTradeNo "abc123" and Mchid "M1" give /v3/pay/transactions/out-trade-no/abc123?mchid=M1.
    /// </summary>
    public string GetUrl() => $"/v3/pay/transactions/out-trade-no/{OutTradeNo}?mchid={Mchid}";
}
