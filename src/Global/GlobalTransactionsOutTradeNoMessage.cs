/*
 * Query for a single order by merchant order number, plus the data shapes it shares with the JSAPI
 * order request. GlobalTransactionsOutTradeNoMessage turns its own fields into a GET URL, and the
 * reply is read into GlobalTransactionsMessageResponse. Amount and Payer appear both in that
 * response and in the JSAPI request, so changing their JSON names or attributes affects both what
 * is sent and what is read back. DiscountFeature with its DetailGoodsDetail items, and SceneInfo
 * with its SceneInfoStoreInfo, are nested parts of the JSAPI request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net.Http;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Global
{
    /// <summary>
    /// Order as returned by the query, mapped field by field through JsonPropertyName. Its Required
    /// and StringLength attributes do nothing during deserialization and only take effect if
    /// something validates the object afterwards.
    /// </summary>
    public class GlobalTransactionsMessageResponse
    {
        /// <summary>
        /// 商户号
        /// </summary>
        [Display(Name = "Merchant ID")]
        [JsonPropertyName("mchid")]
        public string? Mchid { get; set; }

        /// <summary>
        /// 公众账号ID
        /// </summary>
        [Display(Name = "APPID")]
        [JsonPropertyName("appid")]
        public string? Appid { get; set; }

        /// <summary>
        /// 服务商户号
        /// </summary>
        [Display(Name = "Institution's Merchant ID")]
        [JsonPropertyName("sp_mchid")]
        public string? SpMchid { get; set; }

        /// <summary>
        /// 二级商户号
        /// </summary>
        [Display(Name = "Sub-merchant ID")]
        [JsonPropertyName("sub_mchid")]
        public string? SubMchid { get; set; }

        /// <summary>
        /// 服务商APPID
        /// </summary>
        [Display(Name = "Organization APPID")]
        [JsonPropertyName("sp_appid")]
        public string? SpAppid { get; set; }

        /// <summary>
        /// 二级商户的APPID
        /// </summary>
        [Display(Name = "Organization APPID")]
        [JsonPropertyName("sub_appid")]
        public string? SubAppid { get; set; }

        /// <summary>
        /// 商户系统内部订单号，要求32个字符内，只能是数字、大小写字母_-*且在同一个商户号下唯一
        /// </summary>
        [Display(Name = "Merchant order No.")]
        [JsonPropertyName("out_trade_no")]
        public string? OutTradeNo { get; set; }

        /// <summary>
        /// 微信支付系统生成的订单号
        /// </summary>
        [Display(Name = "WeChat Pay order No.")]
        [JsonPropertyName("id")]
        public string? Id { get; set; }

        /// <summary>
        /// 附加数据，在查询API和支付通知中原样返回，可作为自定义参数使用
        /// </summary>
        [Display(Name = "Merchant data")]
        [JsonPropertyName("attach")]
        public string? Attach { get; set; }

        /// <summary>
        /// 交易类型 JSAPI公众号支付
        /// </summary>
        [Display(Name = "Transaction type")]
        [JsonPropertyName("trade_type")]
        public string? TradeType { get; set; }


        /// <summary>
        /// 银行类型，采用字符串类型的银行标识
        /// </summary>
        [Display(Name = "Paying bank")]
        [JsonPropertyName("bank_type")]
        public string? BankType { get; set; }

        /// <summary>
        /// 支付完成时间，遵循rfc3339标准格式
        /// </summary>
        [Display(Name = "支付完成时间")]
        [JsonPropertyName("success_time")]
        public DateTime? SuccessTime { get; set; }

        /// <summary>
        /// 交易状态，枚举值：
        /// SUCCESS：支付成功
        /// REFUND：转入退款
        /// NOTPAY：未支付
        /// CLOSED：已关闭
        /// REVOKED：已撤销（仅付款码支付会返回）
        /// USERPAYING：用户支付中（仅付款码支付会返回）
        /// PAYERROR：支付失败（仅付款码支付会返回
        /// </summary>
        [Display(Name = "交易状态")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("trade_state")]
        public string? TradeState { get; set; }

        /// <summary>
        /// 交易状态描述
        /// </summary>
        [Display(Name = "Transaction status description")]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("trade_state_desc")]
        public string? TradeStateDesc { get; set; }

        /// <summary>
        /// 支付者
        /// </summary>
        [Display(Name = "Payer")]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("payer")]
        public Payer? Payer { get; set; }

        /// <summary>
        /// 订单金额信息，当trade_state为NOTPAY时，该字段可正常返回
        /// </summary>
        [Display(Name = "Order amount")]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("amount")]
        public Amount? Amount { get; set; }
    }


    /// <summary>
    /// GET query for one order by the merchant's order number. Every field is read into the URL by
    /// GetUrl, and nothing goes in a body. SubMchid and SpMchid are needed only in service-provider
    /// mode, so they are not [Required], and GetUrl skips them when they are blank.
    /// </summary>
    public class GlobalTransactionsOutTradeNoMessage : GlobalMessageBase, IWechatPayMessage<GlobalTransactionsMessageResponse>
    {
        /// <summary>
        /// GET, because the query carries no body and every parameter is placed in the URL by
        /// GetUrl.
        /// </summary>
        public HttpMethod GetHttpMethod() => HttpMethod.Get;


        /// <summary>
        /// 直连商户的商户号，由微信支付生成并下发
        /// </summary>
        [Display(Name = "Merchant ID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("mchid")]
        public string? Mchid { get; set; }

        /// <summary>
        /// 二级商户的商户号，由微信支付生成并下发，只有服务商收款模式时需要填写
        /// </summary>
        [Display(Name = "Sub-merchant ID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("sub_mchid")]
        public string? SubMchid { get; set; }

        /// <summary>
        /// 服务提供商户号 收款商户的类型为服务商时，由服务商向微信支付平台申请，并由微信支付平台分配。
        /// </summary>
        [Display(Name = "Institution's Merchant ID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("sp_mchid")]
        public string? SpMchid { get; set; }


        /// <summary>
        /// 商户订单号
        /// </summary>
        [Display(Name = "Merchant order No")]
        [StringLength(32, MinimumLength = 6, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("out_trade_no")]
        public string? OutTradeNo { get; set; }

        /// <summary>
        /// Builds the path and query by string interpolation. Values are inserted verbatim and no
        /// URL encoding is done here. A null Mchid still yields "?mchid=" with an empty value,
        /// because interpolating null produces "".
        /// </summary>
        public string GetUrl()
        {
            // Example: OutTradeNo "ORD123456" and Mchid "1900" give
            // "/v3/global/transactions/out-trade-no/ORD123456?mchid=1900".
            var url = $"/v3/global/transactions/out-trade-no/{OutTradeNo}?mchid={Mchid}";

            // Null, "" and whitespace-only values all count as absent, so SubMchid "  " adds
            // nothing and the example URL stays unchanged.
            if (!string.IsNullOrWhiteSpace(SubMchid))
            {
                // Always appended after mchid, so parameter order is fixed as mchid, sub_mchid,
                // sp_mchid.
                url += $"&sub_mchid={SubMchid}";
            }

            if (!string.IsNullOrWhiteSpace(SpMchid))
            {
                // With SubMchid "1901" and SpMchid "1800" the example becomes
                // "...?mchid=1900&sub_mchid=1901&sp_mchid=1800".
                url += $"&sp_mchid={SpMchid}";
            }

            return url;
        }
    }

    /// <summary>
    /// Shared by the JSAPI request and the query response. Total is an integer in the smallest unit
    /// (分), so 12.34 CNY is sent as 1234. Only Total is required, and Currency may be left null.
    /// </summary>
    public class Amount
    {
        /// <summary>
        /// 订单金额，单位为分。
        /// </summary>
        [Display(Name = "Total amount")]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("total")]
        public int? Total { get; set; }

        /// <summary>
        /// CNY或AUD或EUR 或HKD或NZD或USD或SGD或JPY或TWD 示例值：CNY
        /// </summary>
        [Display(Name = "货币类型")]
        [StringLength(16, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("currency")]
        public string? Currency { get; set; }
    }

    /// <summary>
    /// Line item in DiscountFeature.GoodsDetail. Lower-case C# names such as goods_id do not matter
    /// on the wire, since JsonPropertyName sets the JSON names. Quantity and price are required,
    /// but no range attribute is applied, so zero or negative values are not rejected here.
    /// </summary>
    public class DetailGoodsDetail
    {
        /// <summary>
        /// 前端商品编码:开发者自定义的商品唯一标识，不能包含|和!等特殊字符定义。在一笔交易中，商户号与goods_id的组合须保持唯一性，不允许重复 示例值：商品编码
        /// </summary>
        [Display(Name = "Product code")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("goods_id")]
        public string? goods_id { get; set; }

        /// <summary>
        /// 微信支付商品编码 微信支付定义的统一商品编号（特殊场景下使用，一般情况不建议上传）
        /// </summary>
        [Display(Name = "Product code on WeChat")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("wxpay_goods_id")]
        public string? wxpay_goods_id { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [Display(Name = "Product name")]
        [StringLength(256, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("goods_name")]
        public string? GoodsName { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        [Display(Name = "Number of products")]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("quantity")]
        public int? Quantity { get; set; }

        /// <summary>
        /// 商品单价，单位为分
        /// </summary>
        [Display(Name = "Unit price")]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("price")]
        public int? price { get; set; }
    }

    /// <summary>
    /// Optional discount block of the JSAPI request, sent as "detail". CostPrice is an int in the
    /// same unit as Amount.Total, with no Required or range attribute. GoodsDetail is a list whose
    /// items are validated only if each DetailGoodsDetail is validated itself.
    /// </summary>
    public class DiscountFeature
    {
        /// <summary>
        /// 订单原价 1.商户侧一张小票订单可能被分多次支付，订单原价用于记录整张小票的交易金额。
        /// 2.当订单原价与支付金额不相等，则不享受优惠。
        /// 3.该字段主要用于防止同一张小票分多次支付，以享受多次优惠的情况，正常支付订单不必上传此参数。
        /// </summary>
        [Display(Name = "Original order price")]
        [JsonPropertyName("cost_price")]
        public int? CostPrice { get; set; }

        /// <summary>
        /// 商家小票ID
        /// </summary>
        [Display(Name = "Product receipt ID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("receipt_id")]
        public string? receipt_id { get; set; }

        /// <summary>
        /// 单品列表
        /// </summary>
        [Display(Name = "Product details")]
        [JsonPropertyName("goods_detail")]
        public List<DetailGoodsDetail>? GoodsDetail { get; set; }
    }

    /// <summary>
    /// Payer in both the JSAPI request and the query response. Only Openid is required; SpOpenid
    /// and sub_openid may be null, but when set each must be 1 to 128 characters.
    /// </summary>
    public class Payer
    {
        /// <summary>
        /// 用户在直连商户AppID下的唯一标识，下单前需获取到用户的Openid。参数值规则：128字符以内。
        /// </summary>
        [Display(Name = "User ID")]
        [StringLength(128, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("openid")]
        public string? Openid { get; set; }

        /// <summary>
        /// 用户服务标识，用户在服务商服务公众号appid下的唯一标识。 下单前需获取到用户的sp_openid。 参数值规则：128字符以内。 
        /// </summary>
        [Display(Name = "User ID (service provider)")]
        [StringLength(128, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("sp_openid")]
        public string? SpOpenid { get; set; }

        /// <summary>
        /// 用户子标识，用于标识直连商户受邀请授权的用户。下单前需获取到用户的sub_openid。需与appid匹配，不能与sp_openid匹配。参数值规则：128字符以内。
        /// </summary>
        [Display(Name = "User ID (contracted merchant)")]
        [StringLength(128, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("sub_openid")]
        public string? sub_openid { get; set; }
    }

    /// <summary>
    /// Optional scene block of the JSAPI request. Both IP fields are only length-checked (1 to 40),
    /// so no IPv4 or IPv6 format is enforced by these attributes.
    /// </summary>
    public class SceneInfo
    {
        /// <summary>
        /// 商户端设备号（门店号或收银设备ID）。参数值规则：32字符以内，字母和数字组成
        /// </summary>
        [Display(Name = "商户端设备号")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("device_id")]
        public string? DeviceId { get; set; }

        /// <summary>
        /// 商户端设备ip(商户侧服务器ip)
        /// 标准IPv4地址 common.v3#IpV4Addr
        /// Format: ipv4
        /// </summary>
        [Display(Name = "Merchant's device IP")]
        [StringLength(40, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("device_ip")]
        public string? device_ip { get; set; }

        /// <summary>
        /// 用户终端在运营商中的IP地址(应用层终端公网IP)。
        /// 标准IPv4地址 common.v3#IpV4Addr 标准IPv6地址 common.v3#IpV6Addr
        /// Format: ipv4
        /// </summary>
        [Display(Name = "User terminal IP")]
        [StringLength(40, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("payer_client_ip")]
        public string? PayerClientIp { get; set; }

        /// <summary>
        /// 商户操作员编号
        /// </summary>
        [Display(Name = "Operator ID")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("operator_id")]
        public string? operator_id { get; set; }

        /// <summary>
        /// 商户门店信息
        /// </summary>
        [Display(Name = "Merchants' store information")]
        [JsonPropertyName("store_info")]
        public SceneInfoStoreInfo? StoreInfo { get; set; }
    }

    /// <summary>
    /// Store details nested in SceneInfo. Id is required, but that check applies only when a
    /// StoreInfo object is present and validated; a null StoreInfo passes.
    /// </summary>
    public class SceneInfoStoreInfo
    {
        /// <summary>
        /// 门店编号
        /// </summary>
        [Display(Name = "No.")]
        [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = "Required")]
        [JsonPropertyName("id")]
        public string? Id { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary>
        [Display(Name = "Name")]
        [StringLength(256, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("name")]
        public string? Name { get; set; }

        /// <summary>
        /// 门店地址，该字段用于商家向用户展示门店地址。
        /// </summary>
        [Display(Name = "Address")]
        [StringLength(64, MinimumLength = 1, ErrorMessageResourceName = "StringLength", ErrorMessageResourceType = typeof(ValidationResources))]
        [JsonPropertyName("address")]
        public string? Address { get; set; }
    }
}
