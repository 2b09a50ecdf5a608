/*
 * Fixes the text each of the four time formatters gives for one timestamp with milliseconds.
 */
namespace Sellaro.WechatPay.Tests;

public class WechatPayFormatterTests
{
    [Fact]
    public void Each_format_gives_the_text_its_comment_says()
    {
        // All four results keep the clock digits 14:05:09 and differ only in milliseconds and the
        // Z or +08:00 suffix.
        var time = new DateTime(2026, 12, 14, 14, 5, 9, 123);

        Assert.Equal("2026-12-14T14:05:09.123Z", WechatPayFormatter.FormatTimeWithMitUtc(time));
        Assert.Equal("2026-12-14T14:05:09Z", WechatPayFormatter.FormatTimeUtc(time));
        Assert.Equal("2026-12-14T14:05:09.123+08:00", WechatPayFormatter.FormatTimeMitLocal(time));
        Assert.Equal("2026-12-14T14:05:09+08:00", WechatPayFormatter.FormatTimeLocal(time));
    }
}
