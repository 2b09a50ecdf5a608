/*
 * Holds the prepay_id from JSAPI order creation, which SignMiniprogPay turns into the package
 * value.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Pay;

public class PayTransactionsJsapiResponse
{
    /// <summary>
    /// 预支付交易会话标识
    /// </summary>
    [Display(Name = "预支付交易会话标识")]
    [JsonPropertyName("prepay_id")]
    public string PrepayId { get; set; } = null!;
}
