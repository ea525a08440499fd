/*
 * Carries just the integer id from a milestone note response.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class MilestoneNoteResponseViewModel
    {
        public int id { get; set; }
    }
}
