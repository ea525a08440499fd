/*
 * Wraps a list of time breakdown entries, each with an id, a description, and start and end times
 * kept as strings; the list starts empty.
 */
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class TimeBreakdownRequestViewModel
    {
        public TimeBreakdownRequestViewModel()
        {
            timeBreakdown = new List<TimeBreakdownRequestItem>();
        }
        public List<TimeBreakdownRequestItem> timeBreakdown { get; set; }
    }

    public class TimeBreakdownRequestItem
    {
        public int id { get; set; }
        public string description { get; set; }
        public string startTime { get; set; }
        public string endTime { get; set; }
    }
}
