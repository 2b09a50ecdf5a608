/*
 * One entry of RefundAmount.From, naming the account that funds part of a refund and how much it
 * contributes.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Refund;

public class RefundSourceAmount
{
    /// <summary>
    /// Account takes one of these codes, and they are written verbatim into the body.
    /// </summary>
    public const string AccountAvailable = "AVAILABLE"; //可用余额账户 
    public const string AccountUnavailable = "UNAVAILABLE"; //不可用余额账户
    
    [Display(Name = "出资账户类型")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("account")]
    public string Account {get; set;}
    
    /// <summary>
    /// An Amount of 0 is omitted from the body by the sender's default-skipping setting.
    /// </summary>
    [Display(Name = "出资金额")]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
    [JsonPropertyName("amount")]
    public int Amount {get; set;}
}
