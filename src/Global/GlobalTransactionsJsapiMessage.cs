/*
 * JSAPI order-creation request for the global payment API, sent as a POST to a fixed relative
 * path. Its properties are (de)serialized under the snake_case names set by JsonPropertyName and
 * checked by DataAnnotations attributes, whose error texts come from ValidationResources. The
 * nested Payer, Amount, SceneInfo and DiscountFeature types are declared with the out-trade-no
 * query message and are shared with its response. GlobalTransactionsJsapiResponse is the reply
 * type bound through IWechatPayMessage, and it carries only prepay_id.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Global
{
    /// <summary>
    /// Implementing IWechatPayMessage&lt;GlobalTransactionsJsapiResponse&gt; pairs this request
    /// with the type its reply is read into.
    /// </summary>
    public class GlobalTransactionsJsapiMessage : GlobalMessageBase, IWechatPayMessage<GlobalTransactionsJsapiResponse>
    {
        /// <summary>
        /// POST, because GetUrl adds no query string, so every field below has to travel outside
        /// the URL.
        /// </summary>
        public HttpMethod GetHttpMethod() => HttpMethod.Post;

        /// <summary>
        /// 直连商户申请的公众号或移动应用APPID。
        /// </summary>
        [Display(Name = "APPID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("appid")]
        public string? Appid { get; set; }

        /// <summary>
        /// 直连商户的商户号，由微信支付生成并下发。
        /// </summary>
        [Display(Name = "Merchant ID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("mchid")]
        public string? Mchid { get; set; }

        /// <summary>
        /// 户模式为服务商据此参数传入二级商户商户号。参数值规则：1~32个字符之间的字母或数字。示例值：10000100005
        /// </summary>
        [Display(Name = "Sub-merchant ID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("sub_mchid")]
        public string? SubMchid { get; set; }

        /// <summary>
        /// 服务提供商户号。
        /// </summary>
        [Display(Name = "Institution's Merchant ID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("sp_mchid")]
        public string? SpMchid { get; set; }

        /// <summary>
        /// 服务商户上报的APPID，是由服务商在微信开放平台注册获得，代表了服务商的身份。
        /// </summary>
        [Display(Name = "Organization APPID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("sp_appid")]
        public string? SpAppid { get; set; }

        /// <summary>
        /// 二级商户申请的公众号或移动应用appid。
        /// </summary>
        [Display(Name = "Sub-merchant APPID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("sub_appid")]
        public string? SubAppid { get; set; }

        /// <summary>
        /// 产品的描述。
        /// </summary>
        [Display(Name = "Product description")]
        [StringLength(128, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("description")]
        public string? Description { get; set; }

        /// <summary>
        /// 附加数据，在查询API和支付通知中原样返回，该字段主要用于商户携带订单的自定义数据。
        /// </summary>
        [Display(Name = "附加数据")]
        [StringLength(128, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("attach")]
        public string? Attach { get; set; }

        /// <summary>
        /// 通知URL必须为直接可访问的URL，不允许携带查询串。
        /// </summary>
        [Display(Name = "通知地址")]
        [StringLength(256, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("notify_url")]
        public string? NotifyUrl { get; set; }

        /// <summary>
        /// 商户系统内部的订单号，只能是数字、大小写字母_-*且在同一个商户号下唯一，详见【商户订单号】。
        /// </summary>
        [Display(Name = "商户订单号")]
        [StringLength(32, MinimumLength = 6, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("out_trade_no")]
        public string? OutTradeNo { get; set; }

        /// <summary>
        /// 订单优惠标记。 使用代金券时必传，不使用代金券时填空字符串即可。
        /// </summary>
        [Display(Name = "订单优惠标记")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("goods_tag")]
        public string? GoodsTag { get; set; }

        /// <summary>
        /// 交易类型 JSAPI公众号支付
        /// </summary>
        [Display(Name = "Transaction type")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("trade_type")]
        public string? TradeType { get; set; }

        /// <summary>
        /// 指定支付方式。 no_credit：指定不能使用信用卡支付。
        /// </summary>
        [Display(Name = "Payment method")]
        [StringLength(64, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("limit_pay")]
        public string? LimitPay { get; set; }

        /// <summary>
        /// 交易起始时间。
        /// </summary>
        [Display(Name = "Start time of a transaction")]
        [StringLength(64, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("time_start")]
        public string? TimeStart { get; set; }

        /// <summary>
        /// 交易结束时间。
        /// </summary>
        [Display(Name = "End time of a transaction")]
        [StringLength(64, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("time_expire")]
        public string? TimeExpire { get; set; }

        /// <summary>
        /// 商户号对应的商户类目。
        /// </summary>
        [Display(Name = "MCC code")]
        [StringLength(16, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("merchant_category_code")]
        public string? MerchantCategoryCode { get; set; }

        /// <summary>
        /// 支付者。 用户在直连商户appid下的唯一标识。下单前需获取到用户的Openid。
        /// </summary>
        [Display(Name = "Payer")]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("payer")]
        public Payer? Payer { get; set; }

        /// <summary>
        /// 订单金额。
        /// </summary>
        [Display(Name = "Order amount")]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("amount")]
        public Amount? Amount { get; set; }

        /// <summary>
        /// 场景信息
        /// </summary>
        [Display(Name = "Scenario information")]
        [JsonPropertyName("scene_info")]
        public SceneInfo? SceneInfo { get; set; }

        /// <summary>
        /// 优惠功能。
        /// </summary>
        [Display(Name = "Discount feature")]
        [JsonPropertyName("detail")]
        public DiscountFeature? Detail { get; set; }

        /// <summary>
        /// Returns a relative path with no query string, and GetHost supplies the host; mchid and
        /// the other identifiers are not appended here as they are in the out-trade-no query.
        /// </summary>
        public string GetUrl()
        {
            return "/v3/global/transactions/jsapi";
        }
    }

    /// <summary>
    /// Only prepay_id is bound; System.Text.Json ignores unmatched JSON properties by default, so
    /// any other fields in the reply are dropped.
    /// </summary>
    public class GlobalTransactionsJsapiResponse
    {
        /// <summary>
        /// 微信生成的预支付会话单，用于后续接口调用中使用，该值有效期为2小时 示例值：wx201410272009395522657a690389285100
        /// </summary>
        [Display(Name = "Prepayment transaction session")]
        [JsonPropertyName("prepay_id")]
        public string? PrepayId { get; set; }
    }

}
