/*
 * Carries a single staffAug flag as its only check-out data.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class CheckOutViewModel
    {
        public bool staffAug { get; set; }
    }
}
