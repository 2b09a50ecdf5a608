/*
 * Checks that LoadPfxFile returns a private key matching the PKCS#12 file, and throws a set
 * message when the file has no private key.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Sellaro.WechatPay.Tests;

public class WechatPayUtilTests
{
    [Fact]
    public void LoadPfxFile_returns_the_rsa_key_of_a_pkcs12_file()
    {
        using var rsa = RSA.Create(2048);
        using var certificate = TestKeys.CreateCertificate(rsa);
        var path = TestKeys.WriteTempFile(certificate.Export(X509ContentType.Pkcs12, "secret"));

        using var key = WechatPayUtil.LoadPfxFile(path, "secret");

        // GetSignValue with "a" and "b" must sign "a\nb\n", each part followed by a newline;
        // passing with the original key shows the loaded key matches it.
        Assert.True(TestKeys.Verify(rsa, "a\nb\n", WechatPayUtil.GetSignValue(key, "a", "b")));
    }

    [Fact]
    public void LoadPfxFile_throws_for_a_certificate_without_its_private_key()
    {
        using var rsa = RSA.Create(2048);
        using var certificate = TestKeys.CreateCertificate(rsa);
        // Exporting as Cert keeps only the public part, so the reloaded certificate has no private
        // key.
        using var publicOnly = X509CertificateLoader.LoadCertificate(certificate.Export(X509ContentType.Cert));
        var path = TestKeys.WriteTempFile(publicOnly.Export(X509ContentType.Pkcs12, "secret"));

        // Assert.Throws needs the exact Exception type, so a subclass would fail this test.
        var error = Assert.Throws<Exception>(() => WechatPayUtil.LoadPfxFile(path, "secret"));
        Assert.Equal("No RSA key found in the PFX file.", error.Message);
    }
}
