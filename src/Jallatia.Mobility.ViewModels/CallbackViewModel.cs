/*
 * Holds a callback request for one SR: reason id, phone number, text and two display flags.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class CallbackViewModel
    {
        public int srId { get; set; }
        public int selectedReasonId { get; set; }
        public string phoneNumber { get; set; }
        public string Text { get; set; }
        public bool showOptions { get; set; }
        public bool allowCancel { get; set; }
    }
}
