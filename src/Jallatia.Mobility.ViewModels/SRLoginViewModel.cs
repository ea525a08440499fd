/*
 * Holds an SR login request: a location, an appointment window as DateTimeOffset values, an
 * expected arrival time kept as a string, coordinates, the SRID and its SRStatus.
 */
using Jallatia.Mobility.Enums;
using System;

namespace Jallatia.Mobility.ViewModels
{
    public class SRLoginViewModel
    {
        public int locationId { get; set; }
        public DateTimeOffset apptStartTime { get; set; }
        public DateTimeOffset apptEndTime { get; set; }
        public string expectedArrivalTime { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int SRID { get;  set; }
        public SRStatus SRStatus { get; set; }
    }
}
