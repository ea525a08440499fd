/*
 * Reports a callback outcome as an Error flag plus an ErrorMessage string.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class CallbackResponseViewModel
    {
        public bool Error { get; set; }
        public string ErrorMessage { get; set; }
    }
}
