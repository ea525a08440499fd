/*
 * Holds a fixed start and end plus a settable newDayBlock flag; the constructor does not check
 * their order.
 */
using System;

namespace Jallatia.Mobility.Helpers
{
    public class DateRange
    {
        public DateRange(DateTimeOffset start, DateTimeOffset end)
        {
            this.start = start;
            this.end = end;
        }

        public DateTimeOffset start { get; }
        public DateTimeOffset end { get; }
        public bool newDayBlock { get; set; }
    }
}
