/*
 * Describes the body of a refund request. GetUrl and GetHttpMethod tell the sender to POST to a
 * fixed path, and the IWechatPayMessage interface names GlobalRefundsResponse as the typed result.
 * Each property has DataAnnotations rules for validation and a JsonPropertyName that sets its wire
 * name, so C# names such as Notify_url or SpMchid never appear in the JSON. RefundAmount nests
 * under amount and carries a RefundSourceAmount array under from, and GlobalRefundsResponse.cs
 * reuses that array type. Error texts are looked up in ValidationResources by resource name, and
 * the Display name identifies the field.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Global;

public class GlobalRefundsMessage
    : GlobalMessageBase,
        IWechatPayMessage<GlobalRefundsResponse>
{
    /// <summary>
    /// The path holds no identifiers, so everything needed to place the refund travels in the
    /// serialized body rather than in the URL.
    /// </summary>
    public string GetUrl() => "/v3/global/refunds";

    /// <summary>
    /// Because this is a POST, the properties below, serialized under their JSON names, form the
    /// request body.
    /// </summary>
    public HttpMethod GetHttpMethod() => HttpMethod.Post;

    /// <summary>
    /// Required rejects null, empty and whitespace-only strings, and StringLength skips null but
    /// checks 1 to 32 characters; so "" or a 33-character ID fails, while a 32-character one
    /// passes.
    /// </summary>
    [Display(Name = "Merchant ID")]
    [StringLength(
        32,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("mchid")]
    public string Mchid { get; set; }

    [Display(Name = "APPID")]
    [StringLength(
        32,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("appid")]
    public string Appid { get; set; }

    [Display(Name = "Institution's Merchant ID")]
    [StringLength(
        32,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("sp_mchid")]
    public string SpMchid { get; set; }

    [Display(Name = "Sub-merchant ID")]
    [StringLength(
        32,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("sub_mchid")]
    public string SubMchid { get; set; }

    [Display(Name = "Organization APPID")]
    [StringLength(
        32,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("sp_appid")]
    public string SpAppid { get; set; }

    [Display(Name = "Sub-merchant APPID")]
    [StringLength(
        32,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("sub_appid")]
    public string SubAppid { get; set; }

    [Display(Name = "WeChat order No.")]
    [StringLength(
        32,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("transaction_id")]
    public string TransactionId { get; set; }

    /// <summary>
    /// The refund number may be up to 64 characters, twice the 32 allowed for the IDs above.
    /// </summary>
    [Display(Name = "Merchant refund No.")]
    [StringLength(
        64,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("out_refund_no")]
    public string OutRefundNo { get; set; }

    /// <summary>
    /// The reason is required and capped at 80 characters, the longest limit here apart from the
    /// 256-character notify URL.
    /// </summary>
    [Display(Name = "Refund reason")]
    [StringLength(
        80,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("reason")]
    public string Reason { get; set; }

    /// <summary>
    /// Unlike its neighbours this has no Required, so null passes validation; a non-null value must
    /// still be 1 to 30 characters, so "" fails.
    /// </summary>
    [Display(Name = "Refund source")]
    [StringLength(
        30,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [JsonPropertyName("source")]
    public string Source { get; set; }

    /// <summary>
    /// Required here only checks that an amount object is present; the rules inside RefundAmount
    /// are separate attributes on that type.
    /// </summary>
    [Display(Name = "Order amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("amount")]
    public RefundAmount Amount { get; set; }

    /// <summary>
    /// Only presence and length up to 256 characters are checked; nothing here checks that the text
    /// is a well-formed URL.
    /// </summary>
    [Display(Name = "Refund notification URL")]
    [StringLength(
        256,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("notify_url")]
    public string Notify_url { get; set; }
}

/// <summary>
/// The C# required modifier on Refund, Total and Currency makes every object initializer set them,
/// which the attributes alone cannot enforce for the two ints.
/// </summary>
public class RefundAmount
{
    /// <summary>
    /// An int is never null, so [Required] passes for any value including 0; only the required
    /// keyword forces a caller to supply one.
    /// </summary>
    [Display(Name = "Refund amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("refund")]
    public required int Refund { get; set; }

    [Display(Name = "Original order amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("total")]
    public required int Total { get; set; }

    /// <summary>
    /// Both the required keyword and [Required] apply, so the currency must be set at construction
    /// and be 1 to 16 non-blank characters.
    /// </summary>
    [Display(Name = "Refund currency")]
    [StringLength(
        16,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("currency")]
    public required string Currency { get; set; }

    /// <summary>
    /// This has no required keyword, so it may be left null at construction; [Required] then fails
    /// validation, but an empty array passes it.
    /// </summary>
    [Display(Name = "Refund Source & Amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("from")]
    public RefundSourceAmount[] From { get; set; }
}

/// <summary>
/// One entry of the from list, pairing a fund source name with an amount; the request's
/// RefundAmount and the response's exchange rate block both use it.
/// </summary>
public class RefundSourceAmount
{
    [Display(Name = "Fund Source")]
    [StringLength(
        32,
        MinimumLength = 1,
        ErrorMessageResourceType = typeof(ValidationResources),
        ErrorMessageResourceName = nameof(ValidationResources.StringLength)
    )]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("fund_source")]
    public string FundSource { get; set; }

    /// <summary>
    /// The default 0 passes [Required], because an int always has a value.
    /// </summary>
    [Display(Name = "Fund Amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("amount")]
    public int Amount { get; set; }
}
