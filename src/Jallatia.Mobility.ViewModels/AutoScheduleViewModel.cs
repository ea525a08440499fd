/*
 * Pairs a feUserId with an appointment start and end, both kept as strings.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class AutoScheduleViewModel
    {
        public int feUserId { get; set; }
        public string apptStart { get; set; }
        public string apptEnd { get; set; }
    }
}
