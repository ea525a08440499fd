// Part of the Android stand-in: Bundle, a typed key/value store, and the other Android.OS types the app names.
using System.Collections.Generic;

namespace Android.OS
{
    public class BaseBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        // As on Android, a missing key or a value of another type gives the default.
        internal T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public bool GetBoolean(string key, bool defaultValue = false) => Get(key, defaultValue);
        public int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public string GetString(string key, string defaultValue = null) => Get(key, defaultValue);
        public void PutBoolean(string key, bool value) => Values[key] = value;
        public void PutInt(string key, int value) => Values[key] = value;
        public void PutString(string key, string value) => Values[key] = value;
    }

    public sealed class Bundle : BaseBundle, IParcelable { }


    public interface IParcelable : Android.Runtime.IJavaObject { }

    public interface IBinder : Android.Runtime.IJavaObject { }

    public enum BuildVersionCodes { M = 23 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The phone runs Android 9 (API 28).</summary>
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)28;
        }
    }

    public class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; private set; }

        /// <summary>
        /// Cancel only sets the flag; unlike Android's signal, there is no cancel listener to call.
        /// </summary>
        public void Cancel() => IsCanceled = true;
    }

    public static class Environment
    {
        public static string DirectoryPictures => "Pictures";
    }

    public class Handler : Java.Lang.Object { }
}
