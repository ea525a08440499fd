// Part of the Android stand-in: location. The phone's location is AndroidStub.DeviceState's; listeners hear of each move.
using System.Collections.Generic;
using AndroidStub;

namespace Android.Locations
{
    public enum Accuracy { Coarse = 2 }

    public enum Power { Medium = 2 }

    public interface ILocationListener : Android.Runtime.IJavaObject
    {
        void OnLocationChanged(Location location);
    }

    public class Criteria : Java.Lang.Object
    {
        public virtual Accuracy Accuracy { get; set; }
        public virtual Power PowerRequirement { get; set; }
    }

    public class Location : Java.Lang.Object
    {
        public virtual double Latitude { get; set; }
        public virtual double Longitude { get; set; }
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        internal static readonly LocationManager Instance = new LocationManager();
        internal readonly List<ILocationListener> Listeners = new List<ILocationListener>();

        internal static Location Last => DeviceState.Latitude is double lat && DeviceState.Longitude is double lon ? new Location { Latitude = lat, Longitude = lon } : null;

        /// <summary>
        /// Always true here, whatever DeviceState.LocationOn says; Android answers whether the
        /// provider is switched on in the phone's settings.
        /// </summary>
        public virtual bool IsProviderEnabled(string provider) => true;
        public virtual string GetBestProvider(Criteria criteria, bool enabledOnly) => enabledOnly && !DeviceState.LocationOn ? null : GpsProvider;
        /// <summary>
        /// There is no permission check here, unlike Android, which throws SecurityException
        /// without a location permission; any provider name other than null gives the same
        /// location.
        /// </summary>
        public virtual Location GetLastKnownLocation(string provider) => provider == null ? throw new System.ArgumentException("invalid provider: null") : Last;

        // As on Android, GPS updates need the precise location permission.
        public virtual void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (provider == GpsProvider && !Phone.Granted.Contains(Android.Manifest.Permission.AccessFineLocation))
                throw new System.Security.SecurityException("\"gps\" location provider requires ACCESS_FINE_LOCATION permission.");
            if (!Listeners.Contains(listener)) Listeners.Add(listener);
        }

        public virtual void RemoveUpdates(ILocationListener listener) => Listeners.Remove(listener);
    }
}
