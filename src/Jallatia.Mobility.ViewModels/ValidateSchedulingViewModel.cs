/*
 * Holds a scheduling check request; audience is a public field that defaults to "fe".
 */
namespace Jallatia.Mobility.ViewModels
{
    public class ValidateSchedulingViewModel
    {
        public int feUserId { get; set; }
        public string apptStart { get; set; }
        public string apptEnd { get; set; }
        public string audience = "fe";
    }
}
