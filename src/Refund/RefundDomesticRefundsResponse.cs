/*
 * Reply to a refund request, deserialized by SendAsync from an HTTP 200 body with default options.
 * The string constants list the codes that the Channel, Status and FundsAccount properties are
 * compared against. Properties and JSON names match those of
 * RefundDomesticRefundsGetByOutRefundNoResponse, so both replies can be checked with the same
 * constants.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Refund;

/// <summary>
/// Code fields are strings, not enums, so an unlisted code from the server deserializes without
/// error and simply matches none of the constants. SuccessTime is default(DateTime) when the reply
/// lacks success_time.
/// </summary>
public class RefundDomesticRefundsResponse {
        
        /// <summary>
        /// Channel values.
        /// </summary>
        public const string Channel_BALANCE = "BALANCE"; //订单资金
        public const string Channel_ORIGINAL = "ORIGINAL"; //原路退款
        public const string Channel_OTHER_BALANCE = "OTHER_BALANCE";//退回到余额
        public const string Channel_OTHER_BANKCARD = "OTHER_BANKCARD";//退回银行卡

        /// <summary>
        /// Compare Status against these with ordinal string equality; for example, Status ==
        /// STATUS_SUCCESS is true only for the exact upper-case code.
        /// </summary>
        public const string STATUS_SUCCESS = "SUCCESS";     //退款成功
        public const string STATUS_CLOSED = "CLOSED";       //退款关闭
        public const string STATUS_PROCESSING = "PROCESSING"; //退款处理中
        public const string STATUS_ABNORMAL = "ABNORMAL";   //退款异常

        /// <summary>
        /// AVAILABLE and UNSETTLED are the same strings as
        /// RefundDomesticRefundsMessage.FundsAccountAvailable and FundsAccountUnsettled, so a
        /// requested account can be compared with the one reported.
        /// </summary>
        public const string FundsAccount_UNSETTLED = "UNSETTLED";
        public const string FundsAccount_AVAILABLE = "AVAILABLE";
        public const string FundsAccount_UNAVAILABLE = "UNAVAILABLE";
        /// <summary>
        /// OPERATION, BASIC and ECNY_BASIC appear only here, not among the request's options.
        /// </summary>
        public const string FundsAccount_OPERATION = "OPERATION";
        public const string FundsAccount_BASIC = "BASIC";
        public const string FundsAccount_ECNY_BASIC = "ECNY_BASIC";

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
