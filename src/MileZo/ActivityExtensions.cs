/*
 * Gives an Activity's trace id: the hexadecimal TraceId for W3C ids, and RootId for any other
 * format.
 */
using System.Diagnostics;

namespace MileZo
{
    public static class ActivityExtensions
    {
        /// <summary>
        /// W3C格式取TraceId, 否则取RootId.
        /// </summary>
        public static string? GetTraceId(this Activity activity)
        {
            return activity.IdFormat == ActivityIdFormat.W3C ? activity.TraceId.ToHexString() : activity.RootId;
        }
    }
}
