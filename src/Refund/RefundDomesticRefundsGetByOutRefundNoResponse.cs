/*
 * Body of a successful single-refund lookup, filled by SendAsync with default JsonSerializer
 * options only when the reply is HTTP 200. Matching is by the exact JsonPropertyName names, and
 * JSON members with no matching property are ignored. The known values of Status, Channel and
 * FundsAccount are the string constants declared on RefundDomesticRefundsResponse, which has the
 * same properties and JSON names.
 */
namespace Sellaro.WechatPay.Refund;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

/// <summary>
/// SuccessTime and CreateTime are non-nullable, so a reply without one of them leaves
/// default(DateTime) there rather than null. Status and the other code fields are plain strings, so
/// a value outside the known constants is kept as received. PromotionDetail stays null when the
/// reply has no promotion_detail.
/// </summary>
public class RefundDomesticRefundsGetByOutRefundNoResponse
{
        /// <summary>
        /// 微信支付退款号
        /// </summary>
        [Display(Name = "微信支付退款号")]
        [JsonPropertyName("refund_id")]
        public string RefundId { get; set; }

        /// <summary>
        /// 商户退款单号
        /// </summary>
        [Display(Name = "商户退款单号")]
        [JsonPropertyName("out_refund_no")]
        public string OutRefundNo { get; set; }

        /// <summary>
        /// 微信支付订单号
        /// </summary>
        [Display(Name = "微信支付订单号")]
        [JsonPropertyName("transaction_id")]
        public string TransactionId { get; set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        [Display(Name = "商户订单号")]
        [JsonPropertyName("out_trade_no")]
        public string OutTradeNo { get; set; }

        /// <summary>
        /// 退款渠道
        /// </summary>
        [Display(Name = "退款渠道")]
        [JsonPropertyName("channel")]
        public string Channel { get; set; }

        /// <summary>
        /// 退款入账账户
        /// </summary>
        [Display(Name = "退款入账账户")]
        [JsonPropertyName("user_received_account")]
        public string UserReceivedAccount { get; set; }

        /// <summary>
        /// 退款成功时间
        /// </summary>
        [Display(Name = "退款成功时间")]
        [JsonPropertyName("success_time")]
        public DateTime SuccessTime { get; set; }

        /// <summary>
        /// 退款创建时间
        /// </summary>
        [Display(Name = "退款创建时间")]
        [JsonPropertyName("create_time")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 退款状态
        /// </summary>
        [Display(Name = "退款状态")]
        [JsonPropertyName("status")]
        public string Status { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        [Display(Name = "资金账户")]
        [JsonPropertyName("funds_account")]
        public string FundsAccount { get; set; }

        /// <summary>
        /// 金额信息
        /// </summary>
        [Display(Name = "金额信息")]
        [JsonPropertyName("amount")]
        public RefundResAmount Amount { get; set; }

        /// <summary>
        /// 优惠退款信息
        /// </summary>
        [Display(Name = "优惠退款信息")]
        [JsonPropertyName("promotion_detail")]
        public RefundResPromotionDetail[] PromotionDetail { get; set; }
    }
