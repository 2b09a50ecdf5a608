/*
 * Models the JSON returned after a refund request is posted; GlobalRefundsMessage's interface
 * names GlobalRefundsResponse as its result. GlobalRefundsResponse holds the refund ID, the
 * creation time, an amount block and a list of discount refund details. RefundResAmount splits the
 * refund into requested, payer and settlement amounts with their currencies. It nests a
 * RefundResExchangeRate, which carries the RefundSourceAmount list defined next to the request.
 * Properties match JSON keys only through JsonPropertyName, and the DataAnnotations attributes
 * state the limits each value is expected to meet.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Global;

public class GlobalRefundsResponse
{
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

    /// <summary>
    /// Kept as a raw string, unlike the DateTime in GlobalRefundsOutRefundNoResponse, so no date
    /// parsing happens and any text is accepted on deserialization.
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
    public string CreateTime { get; set; }

    /// <summary>
    /// This stays null when the amount key is missing, and [Required] reports that during
    /// validation.
    /// </summary>
    [Display(Name = "Refund amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("amount")]
    public RefundResAmount Amount { get; set; }

    /// <summary>
    /// Required rejects a null array but not an empty one: [] passes validation, while a missing
    /// detail key leaves null and fails.
    /// </summary>
    [Display(Name = "Discount refund details")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("detail")]
    public RefundResDiscountRefundDetails[] Detail { get; set; }
}

/// <summary>
/// Holds three amount and currency pairs: refund with currency, payer_refund with payer_currency,
/// and settlement_refund with settlement_currency.
/// </summary>
public class RefundResAmount
{
    /// <summary>
    /// This is a plain int, so a missing refund key leaves 0, which [Required] cannot reject; the
    /// same holds for PayerRefund and SettlementRefund.
    /// </summary>
    [Display(Name = "Refund amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("refund")]
    public int Refund { get; set; }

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
    public string Currency { get; set; }

    [Display(Name = "Refund amount to user")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("payer_refund")]
    public int PayerRefund { get; set; }

    [Display(Name = "Payment currency")]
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
    [JsonPropertyName("payer_currency")]
    public string PayerCurrency { get; set; }

    [Display(Name = "Settlement Currency Refund Amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("settlement_refund")]
    public int SettlementRefund { get; set; }

    [Display(Name = "Settlement Currency")]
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
    [JsonPropertyName("settlement_currency")]
    public string SettlementCurrency { get; set; }

    /// <summary>
    /// This is null when the JSON has no exchange_rate object.
    /// </summary>
    [Display(Name = "Exchange rate")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("exchange_rate")]
    public RefundResExchangeRate ExchangeRate { get; set; }
}

/// <summary>
/// Holds the rate details for a refund, plus the from breakdown, which reuses RefundSourceAmount
/// from the request file.
/// </summary>
public class RefundResExchangeRate
{
    [Display(Name = "Exchange rate type")]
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
    [JsonPropertyName("type")]
    public string Type { get; set; }

    /// <summary>
    /// Nullable, so an absent or null rate stays null rather than 0; as an int it holds only whole
    /// numbers.
    /// </summary>
    [Display(Name = "Exchange rate value")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("rate")]
    public int? Rate { get; set; }

    [Display(Name = "Refund Source & Amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("from")]
    public RefundSourceAmount[] From { get; set; }
}

/// <summary>
/// One entry of the detail array; the identifier, scope and type are strings of up to 32
/// characters, and the currency is up to 16.
/// </summary>
public class RefundResDiscountRefundDetails
{
    [Display(Name = "Voucher ID")]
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
    [JsonPropertyName("promotion_id")]
    public string PromotionId { get; set; }

    [Display(Name = "Discount range")]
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
    [JsonPropertyName("scope")]
    public string Scope { get; set; }

    [Display(Name = "Discount type")]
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
    [JsonPropertyName("type")]
    public string Type { get; set; }

    /// <summary>
    /// Amount and RefundAmount are nullable, so absent values stay null and can be told apart from
    /// a real 0.
    /// </summary>
    [Display(Name = "Discount voucher price")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("amount")]
    public int? Amount { get; set; }

    [Display(Name = "Voucher refund amount")]
    [Required(
        ErrorMessageResourceName = nameof(ValidationResources.Required),
        ErrorMessageResourceType = typeof(ValidationResources)
    )]
    [JsonPropertyName("refund_amount")]
    public int? RefundAmount { get; set; }

    [Display(Name = "Currency type")]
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
    public string Currency { get; set; }
}
