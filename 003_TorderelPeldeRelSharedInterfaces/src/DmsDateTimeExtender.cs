/*
 * Drops the fractional second from a DateTime, for example 10:15:30.789 becomes 10:15:30.000.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    public static class DmsDateTimeExtender
    {
        public static DateTime TrimMilliseconds(this DateTime dateTime)
        {
            // Rebuilding from its parts also drops any ticks below one millisecond.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, 0, dateTime.Kind);
        }
    }
}
