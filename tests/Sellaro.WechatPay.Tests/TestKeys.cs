/*
 * Builds throwaway RSA test material: a self-signed certificate for a given key, a temp file
 * holding exported bytes, and a check of a Base64 signature against that key. Tests chain these as
 * create key, wrap in certificate, export, write to disk, then verify what the code under test
 * signed.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Sellaro.WechatPay.Tests;

/// <summary>
/// Makes merchant keys and certificates in the test, so no certificate file is committed.
/// </summary>
static class TestKeys
{
    public static X509Certificate2 CreateCertificate(RSA rsa)
    {
        var request = new CertificateRequest("CN=1900000001", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        // The validity window runs from one day before now to one day after, so the certificate is
        // current whenever the test runs.
        return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
    }

    public static string WriteTempFile(byte[] data)
    {
        var path = Path.GetTempFileName();
        File.WriteAllBytes(path, data);
        return path;
    }

    /// <summary>
    /// The text is hashed as UTF-8 bytes, so callers must pass exactly the signed text, trailing
    /// newlines included.
    /// </summary>
    public static bool Verify(RSA rsa, string signedText, string base64Signature) =>
        rsa.VerifyData(System.Text.Encoding.UTF8.GetBytes(signedText), Convert.FromBase64String(base64Signature),
            HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
}
