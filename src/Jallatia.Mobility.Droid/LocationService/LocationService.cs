using Android.Locations;

namespace Jallatia.Mobility.Droid.LocationService
{
    /// <summary>Keeps App.Latitude and App.longitude at the phone's last reported position.</summary>
    public class LocationService : Java.Lang.Object, ILocationListener
    {
        public void OnLocationChanged(Location location)
        {
            App.Latitude = location.Latitude;
            App.longitude = location.Longitude;
        }
    }
}
