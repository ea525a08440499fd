/*
 * Holds a note's text with its author and creation time, all as strings.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class DeliverableNotesViewModel
    {
        public string Note { get; set; }
        public string CreatedBy { get; set; }
        public string CreatedAt { get; set; }
    }
}
