using Sellaro.WechatPay.Global;
using Sellaro.WechatPay.Pay;

namespace Sellaro.WechatPay.Tests;

[Collection(StandInCollection.Name)]
public class SignMiniprogPayTests(StandInFixture standIn)
{
    /// <summary>
    /// The text paySign covers: appId, timestamp, nonce and package, each ended by a newline.
    /// </summary>
    static string Signed(string timeStamp, string nonceStr, string package) =>
        $"{StandInFixture.AppId}\n{timeStamp}\n{nonceStr}\n{package}\n";

    [Fact]
    public async Task Mainland_pay_sign_verifies_with_the_public_key_and_fails_once_a_field_changes()
    {
        var order = (await standIn.SendAsync(MainlandTests.Order(StandInFixture.NewOrderNo()))).Validate("order");

        var payment = order.SignMiniprogPay(standIn.Key, StandInFixture.AppId);

        // Timestamp and nonce come from the order result, not made anew.
        Assert.Equal(($"prepay_id={order.Data!.PrepayId}", order.Timestamp, order.NonceStr), (payment.Package, payment.TimeStamp, payment.NonceStr));
        Assert.True(TestKeys.Verify(standIn.Key, Signed(payment.TimeStamp, payment.NonceStr, payment.Package), payment.PaySign));
        // One extra character in package is enough to make the signature fail.
        Assert.False(TestKeys.Verify(standIn.Key, Signed(payment.TimeStamp, payment.NonceStr, payment.Package + "0"), payment.PaySign));
    }

    [Fact]
    public async Task Hong_kong_pay_sign_verifies_with_the_public_key()
    {
        var order = (await standIn.SendAsync(HongKongTests.Order(StandInFixture.NewOrderNo()))).Validate("order");

        var payment = order.SignMiniprogPay(standIn.Key, StandInFixture.AppId);

        Assert.Equal($"prepay_id={order.Data!.PrepayId}", payment.Package);
        Assert.True(TestKeys.Verify(standIn.Key, Signed(payment.TimeStamp, payment.NonceStr, payment.Package), payment.PaySign));
    }
}
