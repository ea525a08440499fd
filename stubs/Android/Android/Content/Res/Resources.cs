// Part of the Android stand-in: Android.Content.Res (resources, assets, file descriptors).
namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        /// <summary>The app's resource id of that kind and name (its Resource class); 0 when there is none.</summary>
        public virtual int GetIdentifier(string name, string defType, string defPackage) => AndroidStub.Phone.Id(defType, name);
    }

    public class AssetManager : Java.Lang.Object { }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        internal AssetFileDescriptor(Java.IO.FileDescriptor fd) { FileDescriptor = fd; }

        public Java.IO.FileDescriptor FileDescriptor { get; }

        public virtual void Close() { }
    }
}
