/*
 * Wraps one double distance value; the code fixes no unit for it.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class APIDistance
    {
        public double distance { get; set; }
    }    
}
