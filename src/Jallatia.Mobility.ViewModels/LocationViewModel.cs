/*
 * Holds a coordinate pair with an id; the only constructor requires latitude and longitude, so id
 * stays 0 until it is set.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class LocationViewModel
    {
        public int id { get; set; }
        public double latitude { get; set; }
        public double longitude { get; set; }

        public LocationViewModel(double _latitude, double _longitude)
        {
            latitude = _latitude;
            longitude = _longitude;
        }
    }
}
