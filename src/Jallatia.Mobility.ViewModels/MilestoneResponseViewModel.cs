/*
 * Shapes a milestone response: an id and number, a nested milestone type, a short SR reference,
 * and status and disposition objects that each hold an id and a name.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class MilestoneResponseViewModel
    {
        public int id { get; set; }
        public MilestoneTypeResponseViewModel milestoneType { get; set; }
        public ServiceRequestResponseViewModelShort sr { get; set; }
        public int milestoneNumber { get; set; }
        public APImilestoneStatus status { get; set; }
        public APImilestoneDisposition disposition { get; set; }
    }
}
