/*
 * Helpers that build the Authorization parameters, sign an arbitrary list of lines and load an RSA
 * key from a PFX file.
 */
using System.Net.Http;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Sellaro.WechatPay;

public static class WechatPayUtil
{
    public static string GetSignHeader(string mchId, string serialNo, string nonce, string signature, string timestamp)
    {
        // AddSignHeader puts the WECHATPAY2-SHA256-RSA2048 scheme before this string.
        return $"mchid=\"{mchId}\",nonce_str=\"{nonce}\",timestamp=\"{timestamp}\",serial_no=\"{serialNo}\",signature=\"{signature}\"";
    }
    public static string GetSignValue(RSA rsa, params string[] args)
    {
        // With five arguments this yields the same string as WechatPayMerchant.GetSignValue,
        // including the trailing newline.
        string value = string.Join("\n", args) + "\n";
        return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(value), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
    }
    public static RSA LoadPfxFile(string pfxFilePath, string password)
    {
        X509Certificate2 x509 = new X509Certificate2(File.ReadAllBytes(pfxFilePath), password);
        // A certificate whose key is missing or is not RSA throws.
        if (x509.PrivateKey is not RSA key)
            throw new Exception("No RSA key found in the PFX file.");
        return key;
    }
}
