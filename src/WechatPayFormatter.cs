using System.Globalization;

namespace Sellaro.WechatPay;

public static class WechatPayFormatter
{
    /// <summary>
    /// 格式化时间成微信的格式
    /// </summary>
    /// <param name="dateTime">当前时间</param>
    /// <returns>时间的GMT格式并精确到毫秒</returns>
    public static string FormatTimeWithMitUtc(DateTime dateTime)
    {
        // The trailing Z is literal text and the value is not converted, so pass a UTC time.
        // Example: 14:05:09.123 becomes "...T14:05:09.123Z".
        return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 格式化时间成微信的格式
    /// </summary>
    /// <param name="dateTime">当前时间</param>
    /// <returns>时间的GMT格式</returns>
    public static string FormatTimeUtc(DateTime dateTime)
    {
        // Same output without milliseconds. InvariantCulture keeps ':' as the time separator
        // whatever the thread culture is.
        return dateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 格式化时间成微信的格式
    /// </summary>
    /// <param name="dateTime">当前时间</param>
    /// <returns>时间的东八区格式并精确到毫秒</returns>
    public static string FormatTimeMitLocal(DateTime dateTime)
    {
        // The +08:00 is literal text with no conversion, so the caller passes a time that is
        // already in UTC+8.
        return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fff+08:00", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// 格式化时间成微信的格式
    /// </summary>
    /// <param name="dateTime">当前时间</param>
    /// <returns>时间的东八区格式</returns>
    public static string FormatTimeLocal(DateTime dateTime)
    {
        // Same as above without milliseconds.
        return dateTime.ToString("yyyy-MM-ddTHH:mm:ss+08:00", CultureInfo.InvariantCulture);
    }
}
