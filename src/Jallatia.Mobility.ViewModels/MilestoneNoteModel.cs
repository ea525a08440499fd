/*
 * Holds a milestone note's body text and its option string for submission.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class MilestoneNoteSubmitViewModel
    {
        public string body { get; set; }
        public string option { get; set; }
    }
}
