/*
 * Reports the platform; in this build Detect always returns Devices.Android.
 */
using Jallatia.Mobility.Enums;

namespace Jallatia.Mobility.Helpers
{
    public static class DeviceType
    {
        public static Devices Detect()
        {
            return Devices.Android;
        }
    }
}
