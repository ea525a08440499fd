/*
 * Pairs a locationId with an eta value kept as a string.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class ETAViewModel
    {
        public int locationId { get; set; }
        public string eta { get; set; }
    }
}
