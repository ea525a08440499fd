/*
 * Reports queue processing as an err flag with an errMessage string.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class ProcessQueueViewModel
    {
        public bool err { get; set; }
        public string errMessage { get; set; }
    }    
}
