/*
 * Looks up one refund by the merchant's refund number. GetUrl puts OutRefundNo into the path and
 * appends each merchant ID property that is not blank as a query parameter, and GetHttpMethod
 * makes the call a GET. The interface names GlobalRefundsOutRefundNoResponse as the result, and
 * its properties map the refund record's JSON fields through JsonPropertyName. The validation
 * attributes mark all five message properties as required, so a message that passes validation has
 * every one set, even though GetUrl can build a URL with fewer.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Global;

public class GlobalRefundsOutRefundNoMessage
    : GlobalMessageBase,
        IWechatPayMessage<GlobalRefundsOutRefundNoResponse>
{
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

    [Display(Name = "WeChat Pay refund order No.")]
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
    [JsonPropertyName("refund_id")]
    public string RefundId { get; set; }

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
    /// Builds the path plus an optional query string. separator starts as '?' and switches to
    /// '&amp;' once a parameter is added, so the string stays well formed for any subset of IDs.
    /// For OutRefundNo "R1", SpMchid "A", SubMchid blank and Mchid "M", the result is
    /// /v3/global/refunds/out-refund-no/R1?sp_mchid=A&amp;mchid=M.
    /// </summary>
    public string GetUrl()
    {
        // Interpolating a null OutRefundNo yields an empty segment, giving a path that ends in
        // out-refund-no/.
        var url = $"/v3/global/refunds/out-refund-no/{OutRefundNo}";
        var separator = '?';

        // Whitespace-only values count as absent, so " " adds no parameter.
        if (!string.IsNullOrWhiteSpace(SpMchid))
        {
            url += $"{separator}sp_mchid={SpMchid}";
            separator = '&';
        }

        if (!string.IsNullOrWhiteSpace(SubMchid))
        {
            url += $"{separator}sub_mchid={SubMchid}";
            separator = '&';
        }

        // mchid always comes last in the fixed order sp_mchid, sub_mchid, mchid, so the separator
        // needs no update after it.
        if (!string.IsNullOrWhiteSpace(Mchid))
        {
            url += $"{separator}mchid={Mchid}";
        }

        return url;
    }

    /// <summary>
    /// GET, so the lookup carries its inputs only in the URL that GetUrl builds.
    /// </summary>
    public HttpMethod GetHttpMethod() => HttpMethod.Get;
}

/// <summary>
/// Holds the refund record returned by the lookup; each property is bound to its JSON key through
/// JsonPropertyName.
/// </summary>
public class GlobalRefundsOutRefundNoResponse
{
    /// <summary>
    /// nameof makes the value the text of the constant's own name, RESOURCE_NOT_EXISTS, so renaming
    /// the constant would also change the string it holds.
    /// </summary>
    public const string RESOURCE_NOT_EXISTS = nameof(RESOURCE_NOT_EXISTS);

    [Display(Name = "WeChat Pay refund order No.")]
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
    [JsonPropertyName("id")]
    public string Id { get; set; }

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

    [Display(Name = "WeChat Pay transaction order No.")]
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

    [Display(Name = "Original merchant transaction order No.")]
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
    [JsonPropertyName("out_trade_no")]
    public string OutTradeNo { get; set; }

    [Display(Name = "Refund channel")]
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
    [JsonPropertyName("channel")]
    public string Channel { get; set; }

    [Display(Name = "Refund receiving account")]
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
    [JsonPropertyName("recv_account")]
    public string RecvAccount { get; set; }

    [Display(Name = "Refund source")]
    [StringLength(
        30,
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
    /// Nullable, so a missing or null success_time deserializes as null instead of a default date.
    /// </summary>
    [Display(Name = "Refund completion time")]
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
    [JsonPropertyName("success_time")]
    public DateTime? SuccessTime { get; set; }

    /// <summary>
    /// Non-nullable, so a response without create_time leaves DateTime's default value rather than
    /// null; System.Text.Json reads ISO 8601 text into DateTime.
    /// </summary>
    [Display(Name = "Refund creation time")]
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
    [JsonPropertyName("create_time")]
    public DateTime CreateTime { get; set; }

    /// <summary>
    /// The status is kept as text of up to 16 characters, and no enum limits which values can
    /// arrive.
    /// </summary>
    [Display(Name = "Refund status")]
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
    [JsonPropertyName("status")]
    public string Status { get; set; }
}
