/*
 * Describes a GET that looks up one refund by merchant refund number, so no JSON body is
 * serialized for it.
 */
using System.Net.Http;

namespace Sellaro.WechatPay.Refund;

public class RefundDomesticRefundsGetByOutRefundNoMessage: IWechatPayMessage<RefundDomesticRefundsGetByOutRefundNoResponse>
{
    public string GetHost() => Constants.ChinaApiHost;
    public string OutRefundNo { get; set; }
    public string GetUrl()
    {
        // OutRefundNo is appended without escaping.
        return "/v3/refund/domestic/refunds/" + OutRefundNo;
    }
    public HttpMethod GetHttpMethod() => HttpMethod.Get;
}
