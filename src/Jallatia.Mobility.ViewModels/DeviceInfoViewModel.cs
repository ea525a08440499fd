/*
 * Holds device description strings, including device, deviceType and version data, plus a nullable
 * biometricAuth flag that may be left unset.
 */
namespace Jallatia.Mobility.ViewModels
{
    public class DeviceInfoViewModel
    {
        public string device { get; set; }
        public string deviceType { get; set; }
        public string os { get; set; }
        public string version { get; set; }
        public string myespVersion { get; set; }
        public bool? biometricAuth { get; set; }
    }
}
