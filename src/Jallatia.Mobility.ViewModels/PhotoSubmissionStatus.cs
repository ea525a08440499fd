/*
 * Holds a status id with its extDesc text, the same shape as PhotoStatusResponse.
 */
using Jallatia.Mobility.Enums;

namespace Jallatia.Mobility.ViewModels
{
    public class PhotoSubmissionStatus 
    {
        public int id { get; set; }
        public string extDesc { get; set; }
    }
}
