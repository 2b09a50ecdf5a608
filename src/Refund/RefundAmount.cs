/*
 * Amount block of a refund request, written to JSON under the JsonPropertyName names when the
 * refund message is posted.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
namespace Sellaro.WechatPay.Refund;

public class RefundAmount
{
    /// <summary>
    /// The required keyword makes callers set this in the initializer, yet the sender still drops a
    /// value of 0, since it skips default values when writing.
    /// </summary>
    [Display(Name = "退款金额")]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("refund")]
    public required int Refund { get; set; }

    /// <summary>
    /// Left out of the JSON body while null.
    /// </summary>
    [Display(Name = "退款出资账户及金额")]
    [JsonPropertyName("from")]
    public RefundSourceAmount[] From { get; set; }

    [Display(Name = "原订单金额")]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("total")]
    public required int Total { get; set; }

    [Display(Name = "退款币种")]
    [StringLength(16, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("currency")]
    public required string Currency { get; set; }
}
