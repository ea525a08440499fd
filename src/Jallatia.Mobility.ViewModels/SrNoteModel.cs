/*
 * Holds a note body and its noteOption string.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class SrNoteModel
    {
        public string body { get; set; }
        public string noteOption { get; set; }
    }
}
