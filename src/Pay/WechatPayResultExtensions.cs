/*
 * Turns a JSAPI order result into the parameters a mini-program needs to start payment.
 * SignMiniprogPay copies the result's timestamp and nonce, wraps the prepay id as the package
 * value, and signs these with the given RSA key through WechatPayUtil.GetSignValue.
 */
using System.Security.Cryptography;
using System.Text.Json.Serialization;

namespace Sellaro.WechatPay.Pay;

public static class WechatPayResultExtensions
{
    /// <summary>
    /// 签名小程序支付
    /// </summary>
    public static MiniprogRequestPayment SignMiniprogPay(this WechatPayResult<PayTransactionsJsapiResponse> res, RSA rsa, string appId)
    {
        var requestPayData = new MiniprogRequestPayment
        {
            TimeStamp = res.Timestamp,
            NonceStr = res.NonceStr,
            Package = $"prepay_id={res.Data.PrepayId}",
            SignType = "RSA"
        };
        // PaySign is set last because it is computed from the fields above. The values go in the
        // order appId, timestamp, nonce, package, and appId is signed but not returned.
        requestPayData.PaySign = WechatPayUtil.GetSignValue(rsa, [appId, requestPayData.TimeStamp, requestPayData.NonceStr, requestPayData.Package]);
        return requestPayData;
    }

    /// <summary>
    /// Serializes under camelCase names such as timeStamp and paySign.
    /// </summary>
    public class MiniprogRequestPayment
    {
        [JsonPropertyName("timeStamp")]
        public string TimeStamp { get; set; } = null!;
        [JsonPropertyName("nonceStr")]
        public string NonceStr { get; set; } = null!;
        [JsonPropertyName("package")]
        public string Package { get; set; } = null!;
        [JsonPropertyName("signType")]
        public string SignType { get; set; } = null!;
        [JsonPropertyName("paySign")]
        public string PaySign { get; set; } = null!;
    }
}
