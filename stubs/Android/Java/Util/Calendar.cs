// Part of the Android stand-in: Java.Util.Calendar in the phone's local time zone.
using System;

namespace Java.Util
{
    public class Calendar : Java.Lang.Object
    {
        DateTime time = DateTime.Now;

        public static Calendar Instance => new Calendar();

        public virtual long TimeInMillis
        {
            get => new DateTimeOffset(time, TimeZoneInfo.Local.GetUtcOffset(time)).ToUnixTimeMilliseconds();
            // Millisecond values outside years 1 to 9999 throw here, while Java's Calendar accepts
            // any long.
            set => time = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }

        // Lenient as Java's: month is 0-based and overflowing fields roll over; seconds stay as they were.
        public void Set(int year, int month, int date, int hourOfDay, int minute) =>
            time = new DateTime(year, 1, 1).AddMonths(month).AddDays(date - 1).AddHours(hourOfDay).AddMinutes(minute)
                .AddSeconds(time.Second).AddMilliseconds(time.Millisecond);
    }
}
