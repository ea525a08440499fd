/*
 * Bundles a StaffAugStatus, an SRID, a check-in time kept as a string, and a message.
 */
using Jallatia.Mobility.Enums;

namespace Jallatia.Mobility.ViewModels
{
    public class CheckInViewModel
    {
        public StaffAugStatus status { get; set; }
        public int SRID { get; set; }
        public string checkIntime { get; set; }
        public string message { get; set; }
    }
}
