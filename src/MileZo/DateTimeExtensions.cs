/*
 * Converts between DateTime and Unix seconds. GetEpochSeconds converts to UTC first, so an
 * Unspecified kind is treated as local time. FromEpochSeconds always returns a Local-kind value.
 */
using System;

namespace MileZo
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// 1970-01-01T00:00:00Z以来的秒数.
        /// </summary>
        public static long GetEpochSeconds(this DateTime dateTime)
        {
            return new DateTimeOffset(dateTime.ToUniversalTime()).ToUnixTimeSeconds();
        }

        /// <summary>
        /// Unix时间戳(秒)转本地时间.
        /// </summary>
        public static DateTime FromEpochSeconds(this long seconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
        }
    }
}
