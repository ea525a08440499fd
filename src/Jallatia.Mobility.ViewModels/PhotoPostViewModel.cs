/*
 * Describes a photo upload: file date, name, type and mime as text, latitude and longitude as
 * doubles, upload IP, note and file count.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class PhotoPostViewModel
    {
        public string fileDate { get; set; }
        public string fileName { get; set; }
        public string fileType { get; set; }
        public string mime { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }
        public string uploadIp { get; set; }
        public string note { get; set; }
        public int fileCount { get; set; }
    }
}
