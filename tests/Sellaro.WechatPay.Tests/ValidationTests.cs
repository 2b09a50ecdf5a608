/*
 * Runs DataAnnotations validation on payment messages and compares the exact error strings, which
 * carry the Chinese display name.
 */
using System.ComponentModel.DataAnnotations;
using Sellaro.WechatPay.Pay;

namespace Sellaro.WechatPay.Tests;

public class ValidationTests
{
    internal static List<string?> Validate(object message)
    {
        var results = new List<ValidationResult>();
        // Passing true also checks StringLength and similar attributes; with false only Required
        // would run.
        Validator.TryValidateObject(message, new ValidationContext(message), results, true);
        return results.Select(r => r.ErrorMessage).ToList();
    }

    [Fact]
    public void A_missing_required_field_gives_the_required_resource_text()
    {
        // Only TransactionId is set, so the required Mchid fails on its own and gives exactly one
        // error.
        var errors = Validate(new PayTransactionsIdMessage { TransactionId = "4200000000000000000000000001" });

        Assert.Equal(["The 直连商户号 field is required."], errors);
    }

    [Fact]
    public void A_too_long_field_gives_the_string_length_resource_text()
    {
        // 33 characters is one over the 32 maximum, so only the length rule fails.
        var errors = Validate(new PayTransactionsIdMessage { Mchid = new string('1', 33), TransactionId = "4200000000000000000000000001" });

        Assert.Equal(["The field 直连商户号 must be a string with a maximum length of 32."], errors);
    }
}
