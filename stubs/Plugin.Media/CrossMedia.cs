// Replacement of the Plugin.Media package for this build: hands back a copy of the picture the device holds (AndroidStub.DeviceState.PictureFile), unresized.
using System;
using System.IO;
using System.Threading.Tasks;
using AndroidStub;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static MediaImplementation Current { get; } = new MediaImplementation();
    }

    public class MediaImplementation
    {
        /// <summary>
        /// Fixed at true; the plugin reports whether the device actually has a camera and can take
        /// or pick photos.
        /// </summary>
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        /// <summary>
        /// The options are ignored, so compression quality, metadata and saving to the album have
        /// no effect.
        /// </summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(Save());

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) => Task.FromResult(Save());

        // Saved as the plugin saves a photo: Pictures/IMG_yyyyMMdd_HHmmss under the app's files; null when the user cancelled.
        private static MediaFile Save()
        {
            var source = DeviceState.PictureFile;
            if (source == null)
                return null;
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Pictures");
            Directory.CreateDirectory(folder);
            var name = "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            var extension = Path.GetExtension(source);
            var path = Path.Combine(folder, name + extension);
            for (int i = 1; File.Exists(path); i++)
                path = Path.Combine(folder, name + "_" + i + extension);
            File.Copy(source, path);
            return new MediaFile(path);
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        MaxWidthHeight
    }

    public class PickMediaOptions
    {
        public bool SaveMetaData { get; set; }
        public int? MaxWidthHeight { get; set; }
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; }
    }

    public class StoreCameraMediaOptions : PickMediaOptions
    {
        public bool SaveToAlbum { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path) => Path = path;

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);
    }
}
