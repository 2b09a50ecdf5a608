/*
 * Describes a JSAPI order-creation request and the nested objects of its body. The message pairs a
 * fixed POST path with the host from PayMessageBase. Its properties serialize under the snake_case
 * names given in JsonPropertyName, with Amount, Payer, Detail, SceneInfo and SettleInfo nested
 * inside. Its declared result type is PayTransactionsJsapiResponse, whose prepay id the
 * SignMiniprogPay extension in this namespace signs into mini-program payment parameters.
 * DataAnnotations attributes state the field rules: StringLength sets lengths, Required sets
 * presence, and the error texts come from ValidationResources.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Pay;

/// <summary>
/// JSAPI下单
/// https://pay.weixin.qq.com/doc/v3/merchant/4012791897
/// 接口链接：POST https://api.mch.weixin.qq.com/v3/pay/transactions/jsapi
/// </summary>
public class PayTransactionsJsapiMessage : PayMessageBase, IWechatPayMessage<PayTransactionsJsapiResponse>
{
    /// <summary>
    /// Order creation uses POST. The id and out-trade-no queries use GET and place their keys in
    /// the URL, but this message's path carries no order data, so everything the order needs is in
    /// the properties below.
    /// </summary>
    public HttpMethod GetHttpMethod() => HttpMethod.Post;

    /// <summary>
    /// 应用ID
    /// </summary>
    [Display(Name = "应用ID")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("appid")]
    public string Appid { get; set; } = null!;

    /// <summary>
    /// 直连商户号
    /// </summary>
    [Display(Name = "直连商户号")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("mchid")]
    public string Mchid { get; set; } = null!;

    /// <summary>
    /// 商品描述
    /// </summary>
    [Display(Name = "商品描述")]
    [StringLength(127, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("description")]
    public string Description { get; set; } = null!;

    /// <summary>
    /// 商户订单号
    /// </summary>
    [Display(Name = "商户订单号")]
    [StringLength(32, MinimumLength = 6, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("out_trade_no")]
    public string OutTradeNo { get; set; } = null!;

    /// <summary>
    /// 交易结束时间
    /// </summary>
    [Display(Name = "交易结束时间")]
    [StringLength(64, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("time_expire")]
    public string? TimeExpire { get; set; }

    /// <summary>
    /// 附加数据
    /// </summary>
    [Display(Name = "附加数据")]
    [StringLength(128, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("attach")]
    public string? Attach { get; set; }

    /// <summary>
    /// 通知地址
    /// </summary>
    [Display(Name = "通知地址")]
    [StringLength(256, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("notify_url")]
    public string NotifyUrl { get; set; } = null!;

    /// <summary>
    /// 订单优惠标记
    /// </summary>
    [Display(Name = "订单优惠标记")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("goods_tag")]
    public string? GoodsTag { get; set; }


    /// <summary>
    /// 订单金额
    /// </summary>
    [Display(Name = "订单金额")]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("amount")]
    public Amount Amount { get; set; } = null!;


    /// <summary>
    /// 支付者
    /// </summary>
    [Display(Name = "支付者")]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("payer")]
    public Payer Payer { get; set; } = null!;

    /// <summary>
    /// 优惠功能
    /// </summary>
    [Display(Name = "优惠功能")]
    [JsonPropertyName("detail")]
    public Detail? Detail { get; set; }

    /// <summary>
    /// 场景信息
    /// </summary>
    [Display(Name = "场景信息")]
    [JsonPropertyName("scene_info")]
    public SceneInfo? SceneInfo { get; set; }

    /// <summary>
    /// 结算信息
    /// </summary>
    [Display(Name = "结算信息")]
    [JsonPropertyName("settle_info")]
    public SettleInfo? SettleInfo { get; set; }

    /// <summary>
    /// The path is constant, so two orders differ only in their property values. OutTradeNo must be
    /// 6 to 32 characters: "abc12" fails and "abc123" passes. Description allows up to 127
    /// characters, Attach 128 and NotifyUrl 256. Optional strings such as TimeExpire and GoodsTag
    /// may stay null. If they are set, they must hold at least one character, because StringLength
    /// treats null as valid but rejects an empty string.
    /// </summary>
    public string GetUrl() => "/v3/pay/transactions/jsapi";
}


/// <summary>
/// Carries one optional flag. Because ProfitSharing is bool?, an unset value stays null instead of
/// defaulting to false. The Required attributes on Amount and Payer in the message only test that
/// those references are non-null. The rules on their own properties, such as Openid's 1 to 128
/// characters, are separate attributes on those classes. Total is int?, so a missing amount is null
/// and fails Required, whereas a plain int would default to 0 and pass.
/// </summary>
public class SettleInfo
{
    /// <summary>
    /// 是否指定分账
    /// </summary>
    [Display(Name = "是否指定分账")]
    [JsonPropertyName("profit_sharing")]
    public bool? ProfitSharing { get; set; }
}

/// <summary>
/// 优惠功能
/// </summary>
public class Detail
{
    /// <summary>
    /// 订单原价
    /// </summary>
    [Display(Name = "订单原价")]
    [JsonPropertyName("cost_price")]
    public int? CostPrice { get; set; }

    /// <summary>
    /// 商品小票ID
    /// </summary>
    [Display(Name = "商品小票ID")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("invoice_id")]
    public string? InvoiceId { get; set; }

    /// <summary>
    /// 单品列表
    /// </summary>
    [Display(Name = "单品列表")]
    [JsonPropertyName("goods_detail")]
    public List<DetailGoodsDetail>? GoodsDetail { get; set; }

}

/// <summary>
/// Describes the store held in SceneInfo.StoreInfo. Only Id is required, at 1 to 32 characters.
/// Name, AreaCode and Address are optional, with upper limits of 256, 32 and 512. Required rejects
/// both null and an empty string, so Id = "" fails on Required and also on the minimum length of 1.
/// SceneInfo itself needs a PayerClientIp of 1 to 45 characters. Each DetailGoodsDetail needs
/// MerchantGoodsId as well as Quantity and UnitPrice; these last two are int?, so leaving them null
/// fails Required.
/// </summary>
public class SceneInfoStoreInfo
{
    /// <summary>
    /// 门店编号
    /// </summary>
    [Display(Name = "门店编号")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("id")]
    public string Id { get; set; } = null!;

    /// <summary>
    /// 门店名称
    /// </summary>
    [Display(Name = "门店名称")]
    [StringLength(256, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("name")]
    public string? Name { get; set; }

    /// <summary>
    /// 地区编码
    /// </summary>
    [Display(Name = "地区编码")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("area_code")]
    public string? AreaCode { get; set; }

    /// <summary>
    /// 详细地址
    /// </summary>
    [Display(Name = "详细地址")]
    [StringLength(512, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("address")]
    public string? Address { get; set; }

}

/// <summary>
/// 场景信息
/// </summary>
public class SceneInfo
{
    /// <summary>
    /// 用户终端IP
    /// </summary>
    [Display(Name = "用户终端IP")]
    [StringLength(45, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("payer_client_ip")]
    public string PayerClientIp { get; set; } = null!;

    /// <summary>
    /// 商户端设备号
    /// </summary>
    [Display(Name = "商户端设备号")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("device_id")]
    public string? DeviceId { get; set; }

    /// <summary>
    /// 商户门店信息
    /// </summary>
    [Display(Name = "商户门店信息")]
    [JsonPropertyName("store_info")]
    public SceneInfoStoreInfo? StoreInfo { get; set; }

}

/// <summary>
/// 单品列表
/// </summary>
public class DetailGoodsDetail
{
    /// <summary>
    /// 商户侧商品编码
    /// </summary>
    [Display(Name = "商户侧商品编码")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("merchant_goods_id")]
    public string MerchantGoodsId { get; set; } = null!;

    /// <summary>
    /// 微信支付商品编码
    /// </summary>
    [Display(Name = "微信支付商品编码")]
    [StringLength(32, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("wechatpay_goods_id")]
    public string? WechatpayGoodsId { get; set; }

    /// <summary>
    /// 商品名称
    /// </summary>
    [Display(Name = "商品名称")]
    [StringLength(256, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("goods_name")]
    public string? GoodsName { get; set; }

    /// <summary>
    /// 商品数量
    /// </summary>
    [Display(Name = "商品数量")]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("quantity")]
    public int? Quantity { get; set; }

    /// <summary>
    /// 商品单价
    /// </summary>
    [Display(Name = "商品单价")]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("unit_price")]
    public int? UnitPrice { get; set; }
}

/// <summary>
/// 支付者
/// </summary>
public class Payer
{
    /// <summary>
    /// 用户标识
    /// </summary>
    [Display(Name = "用户标识")]
    [StringLength(128, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("openid")]
    public string Openid { get; set; } = null!;
}

/// <summary>
/// 订单金额
/// </summary>
public class Amount
{
    /// <summary>
    /// 总金额
    /// </summary>
    [Display(Name = "总金额")]
    [Required(ErrorMessageResourceType = typeof(ValidationResources), ErrorMessageResourceName = nameof(ValidationResources.Required))]
    [JsonPropertyName("total")]
    public int? Total { get; set; }

    /// <summary>
    /// 货币类型
    /// </summary>
    [Display(Name = "货币类型")]
    [StringLength(16, MinimumLength = 1, ErrorMessageResourceName = nameof(ValidationResources.StringLength), ErrorMessageResourceType = typeof(ValidationResources))]
    [JsonPropertyName("currency")]
    public string? Currency { get; set; }
}
