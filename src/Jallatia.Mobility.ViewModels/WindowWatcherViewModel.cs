/*
 * Holds one watched appointment window: a location, start and end times, an expected arrival
 * string, a WindowWatchingOptions choice, coordinates, the SRID, and a nullable etaId that stays
 * null until it is assigned.
 */
using Jallatia.Mobility.Enums;
using System;

namespace Jallatia.Mobility.ViewModels
{
    public  class WindowWatcherViewModel
    {
        public int locationId { get; set; }
        public DateTimeOffset apptStartTime { get; set; }
        public DateTimeOffset apptEndTime { get; set; }
        public string expectedArrivalTime { get; set; }
        public WindowWatchingOptions option { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public int SRID { get; set; }
        public int? etaId { get; set; }
        public string eta { get; set; }
    }
}
