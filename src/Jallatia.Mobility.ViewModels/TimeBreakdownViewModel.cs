/*
 * Holds one time breakdown entry with an Id and a separate ApiId, the SRID, start and end times,
 * an SRStartTime and a message.
 */
using System;

namespace Jallatia.Mobility.ViewModels
{
    public class TimeBreakdownViewModel
    {
        public int Id { get; set; }
        public int ApiId { get; set; }
        public int SRID { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public DateTimeOffset SRStartTime { get; set; }
        public string Description { get; set; }
        public string Message { get; set; }
    }
}
