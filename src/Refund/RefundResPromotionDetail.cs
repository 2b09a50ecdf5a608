/*
 * One promotion entry in a refund reply, with the goods it covered in a nested list. Both classes
 * are only read from JSON, through their JsonPropertyName names. Money fields are long here while
 * the request side uses int, so large reported values deserialize without overflow.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Refund;

/// <summary>
/// goods_detail keeps its snake_case C# name, but the serializer uses the JsonPropertyName, and the
/// list stays null when the reply omits it.
/// </summary>
public class RefundResPromotionDetail {
        /// <summary>
        /// Codes for Scope, compared as exact strings.
        /// </summary>
        public const string Scope_GLOBAL = "GLOBAL"; //全场代金券
        public const string Scope_SINGLE = "SINGLE"; //单品优惠
        
        /// <summary>
        /// Codes for Type; like Scope, an unknown code is kept as received.
        /// </summary>
        public const string Type_COUPON = "COUPON"; //代金券
        public const string Type_DISCOUNT = "DISCOUNT"; //优惠券

        /// <summary>
        /// 券ID
        /// </summary>
        [Display(Name = "券ID")]
        [JsonPropertyName("promotion_id")]
        [MaxLength(32)]
        public string PromotionId { get; set; }

        /// <summary>
        /// 优惠范围
        /// </summary>
        [Display(Name = "优惠范围")]
        [JsonPropertyName("scope")]
        public string Scope { get; set; }

        /// <summary>
        /// 优惠类型
        /// </summary>
        [Display(Name = "优惠类型")]
        [JsonPropertyName("type")]
        public string Type { get; set; }

        /// <summary>
        /// 优惠券面额
        /// </summary>
        [Display(Name = "优惠券面额")]
        [JsonPropertyName("amount")]
        public long Amount { get; set; }

        /// <summary>
        /// 优惠退款金额
        /// </summary>
        [Display(Name = "优惠退款金额")]
        [JsonPropertyName("refund_amount")]
        public long RefundAmount { get; set; }

        /// <summary>
        /// 商品列表
        /// </summary>
        [Display(Name = "商品列表")]
        [JsonPropertyName("goods_detail")]
        public List<RefundResPromotionDetailGoods> goods_detail { get; set; }

    /// <summary>
    /// Nested inside RefundResPromotionDetail, so outside code names it
    /// RefundResPromotionDetail.RefundResPromotionDetailGoods. The MaxLength limits apply only if a
    /// DataAnnotations validator is run, and deserialization accepts longer strings. RefundQuantity
    /// and the amounts are 0 when absent.
    /// </summary>
    public class RefundResPromotionDetailGoods
    {

        /// <summary>
        /// 商户侧商品编码
        /// </summary>
        [Display(Name = "商户侧商品编码")]
        [JsonPropertyName("merchant_goods_id")]
        [MaxLength(32)]
        public string MerchantGoodsId { get; set; }

        /// <summary>
        /// 微信侧商品编码
        /// </summary>
        [Display(Name = "微信侧商品编码")]
        [JsonPropertyName("wechatpay_goods_id")]
        [MaxLength(32)]
        public string WechatpayGoodsId { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        [Display(Name = "商品名称")]
        [JsonPropertyName("goods_name")]
        [MaxLength(256)]
        public string GoodsName { get; set; }

        /// <summary>
        /// 商品单价
        /// </summary>
        [Display(Name = "商品单价")]
        [JsonPropertyName("unit_price")]
        public long UnitPrice { get; set; }

        /// <summary>
        /// 商品退款金额
        /// </summary>
        [Display(Name = "商品退款金额")]
        [JsonPropertyName("refund_amount")]
        public long RefundAmount { get; set; }

        /// <summary>
        /// 商品退货数量
        /// </summary>
        [Display(Name = "商品退货数量")]
        [JsonPropertyName("refund_quantity")]
        public long RefundQuantity { get; set; }
    }
}
