// Replacement of the Microsoft.AppCenter package (+ .Analytics, .Crashes) for this build: writes to appcenter.log in the app's data folder, never throws.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        private static readonly object Lock = new object();
        private static bool _started;

        // Like the SDK, later calls are ignored.
        public static void Start(string appSecret, params Type[] services)
        {
            if (_started)
                return;
            _started = true;
            Log(() => "Start " + string.Join(", ", services.Select(s => s.Name)));
        }

        internal static void Log(Func<string> line)
        {
            try
            {
                lock (Lock)
                    File.AppendAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "appcenter.log"),
                        DateTime.Now.ToString("s") + " " + line() + Environment.NewLine);
            }
            catch
            {
            }
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>
    /// Empty here, so none of the SDK's Analytics calls such as TrackEvent exist; the class can
    /// only be named, as a service type passed to Start.
    /// </summary>
    public static class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            AppCenter.Log(() => "TrackError " + exception.GetType().FullName + ": " + exception.Message.Replace('\n', ' ')
                + (properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}"));
        }
    }
}
