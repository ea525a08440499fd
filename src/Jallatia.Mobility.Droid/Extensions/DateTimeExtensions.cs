/*
 * Formats DateTimeOffset values into the strings used for API queries and on-screen display. It
 * also replaces the hour or minute of a value. Unset values are handled in two ways: MinValue
 * becomes the current time in the API formats and an empty string in the display formats.
 */
using System;

namespace Jallatia.Mobility.Extensions
{
    public static class DateTimeExtensions
    {
        public static string ToApiQueryString(this DateTimeOffset dt)
        {
            // The offset is kept as given and not converted to local time. For example, 14:05 at
            // +02:00 ends with "14:05+02:00".
            return dt == DateTimeOffset.MinValue ? DateTimeOffset.Now.ToString("yyyy-MM-dd HH:mmzzz") : dt.ToString("yyyy-MM-dd HH:mmzzz");
        }

        public static string ToLocalTimeForAPI(this DateTimeOffset dt)
        {
            // The value is converted to device-local time and printed with no offset, so the
            // receiver must assume local time.
            return dt == DateTimeOffset.MinValue ? DateTimeOffset.Now.ToString("yyyy-MM-dd HH:mm") : dt.ToLocalTime().ToString("yyyy-MM-dd HH:mm");
        }

        public static string ToLocalDateForStaffAug(this DateTimeOffset dt)
        {
            return dt == DateTimeOffset.MinValue ? DateTimeOffset.Now.ToString("yyyy-MM-dd") : dt.ToLocalTime().ToString("yyyy-MM-dd");
        }


        public static string ToApiLongFormat(this DateTimeOffset dt)
        {
            // Unlike the other formatters, there is no MinValue check here, so an unset value is
            // printed as a real date.
            return $"{dt.ToLocalTime().LocalDateTime.ToLongDateString()} {dt.ToLocalTime().LocalDateTime.ToLongTimeString()}";
        }

        public static string toTextDisplay(this DateTimeOffset dt)
        {
            // default(DateTimeOffset) equals MinValue, so an unset value shows as an empty string
            // rather than a year-1 date.
            return dt.Equals(default(DateTimeOffset)) ? "" : $"{dt.ToLocalTime().LocalDateTime.ToShortDateString()} {dt.ToLocalTime().LocalDateTime.ToLongTimeString()}";
        }

        public static string toTimeDisplay(this DateTimeOffset dt)
        {
            return dt.Equals(default(DateTimeOffset)) ? "" : $"{dt.ToLocalTime().LocalDateTime.ToString("HH:mm")}";
        }

        public static DateTimeOffset SetHour(this DateTimeOffset dt, int hour)
        {
            // Any value in year 1 counts as unset and is replaced by now before the hour is
            // applied.
            if (dt.Year == default(DateTimeOffset).Year) {
                dt = DateTimeOffset.Now;
            }
            // An hour above 23 returns the date unchanged, though the date may already have been
            // replaced by now. A negative hour throws from the constructor. Seconds are kept and
            // milliseconds are reset to zero.
            return hour > 23 ? dt : new DateTimeOffset(dt.Year, dt.Month, dt.Day, hour, dt.Minute, dt.Second, dt.Offset);
        }

        public static DateTimeOffset SetMinute(this DateTimeOffset dt, int minute)
        {
            if (dt.Year == default(DateTimeOffset).Year)
            {
                dt = DateTimeOffset.Now;
            }
            // Same rule as SetHour: minutes above 59 are ignored, negative minutes throw, and
            // milliseconds are dropped.
            return minute > 59 ? dt : new DateTimeOffset(dt.Year, dt.Month, dt.Day, dt.Hour, minute, dt.Second, dt.Offset);
        }
    }
}
