/*
 * Carries an offer's travel amount and date as text, a reschedule flag and comments.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class BestOfferViewModel
    {
        public string travelAmount { get; set; }
        public string dateTime { get; set; }
        public bool rescheduleIfAccepted { get; set; }
        public string comments { get; set; }
    }
}
