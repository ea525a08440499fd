/*
 * Gives an install guide id and its lastUpdatedOn time as a string.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class MilestoneInstallGuideResponseViewModel
    {
        public int id { get; set; }
        public string lastUpdatedOn { get; set; }
    }
}
