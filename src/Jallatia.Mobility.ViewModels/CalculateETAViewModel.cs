/*
 * Carries a single integer locationId and no other data.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class CalculateETAViewModel
    {
        public int locationId { get; set; }
    }
}
