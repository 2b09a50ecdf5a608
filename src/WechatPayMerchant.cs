/*
 * Holds a merchant's RSA key, id and certificate serial number, and turns a prepared request into
 * the Authorization parameter string.
 */
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace Sellaro.WechatPay;

public class WechatPayMerchant
{
    private readonly RSA _rsa;
    private readonly string _mchId;
    private readonly string _serialNo;

    public WechatPayMerchant(RSA rsa, string mchId, string serialNo)
    {
        _rsa = rsa;
        _mchId = mchId;
        _serialNo = serialNo;
    }

    public string CreateSignHeader(WechatPayHttpRequestMessageRequest message)
    {
        var signValue = GetSignValue(_rsa, message.HttpMethod, message.RequestUri, message.Timestamp, message.NonceStr, message.HttpBody);
        return WechatPayUtil.GetSignHeader(_mchId, _serialNo, message.NonceStr, signValue, message.Timestamp);
    }

    public static string GetSignValue(RSA rsa, HttpMethod httpMethod, Uri uri, string timestamp, string nonce, string httpBody)
    {
        // Five lines, each ending in a newline: for example GET, /v3/refund/domestic/refunds/R1,
        // the timestamp, the nonce, then an empty body line, so the string ends in two newlines.
        // The host is not included.
        string value = $"{httpMethod}\n{uri.PathAndQuery}\n{timestamp}\n{nonce}\n{httpBody}\n";
        return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(value), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
    }
}
