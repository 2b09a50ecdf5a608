// Part of the stand-in for the WeChat Pay v3 API; no part of the library.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Microsoft.AspNetCore.Http.Features;

namespace WechatPayApi;

/// <summary>
/// Refuses every request whose WECHATPAY2-SHA256-RSA2048 Authorization header does not verify with
/// the merchant certificate's public key: 401 with code SIGN_ERROR.
/// </summary>
public class SignatureCheck(X509Certificate2 merchantCertificate)
{
    const string Scheme = "WECHATPAY2-SHA256-RSA2048 ";
    static readonly string[] Fields = ["mchid", "nonce_str", "timestamp", "serial_no", "signature"];
    readonly RSA _publicKey = merchantCertificate.GetRSAPublicKey()!;

    public async Task InvokeAsync(HttpContext context, RequestDelegate next)
    {
        context.Request.EnableBuffering();
        var body = await new StreamReader(context.Request.Body, Encoding.UTF8, leaveOpen: true).ReadToEndAsync();
        context.Request.Body.Position = 0;
        var problem = Check(context, body);
        if (problem is null)
        {
            await next(context);
            return;
        }
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        await context.Response.WriteAsJsonAsync(new { code = "SIGN_ERROR", message = problem });
    }

    string? Check(HttpContext context, string body)
    {
        var authorization = context.Request.Headers.Authorization.ToString();
        if (!authorization.StartsWith(Scheme, StringComparison.Ordinal))
            return "Authorization is not WECHATPAY2-SHA256-RSA2048";
        var values = new Dictionary<string, string>();
        foreach (var pair in authorization[Scheme.Length..].Split(',').Select(part => part.Split('=', 2)).Where(pair => pair.Length == 2))
            values[pair[0].Trim()] = pair[1].Trim().Trim('"');
        if (Fields.FirstOrDefault(field => !values.ContainsKey(field)) is { } missing)
            return $"Authorization has no {missing}";
        if (!string.Equals(values["serial_no"], merchantCertificate.SerialNumber, StringComparison.OrdinalIgnoreCase))
            return "serial_no is not the merchant certificate's serial number";

        // The path and query exactly as sent, not as routing decoded them.
        var target = context.Features.Get<IHttpRequestFeature>()!.RawTarget;
        var signed = $"{context.Request.Method}\n{target}\n{values["timestamp"]}\n{values["nonce_str"]}\n{body}\n";
        var signature = new byte[_publicKey.KeySize / 8];
        var verified = Convert.TryFromBase64String(values["signature"], signature, out var length)
            && _publicKey.VerifyData(Encoding.UTF8.GetBytes(signed), signature.AsSpan(0, length), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        return verified ? null : "signature does not verify";
    }
}
