// Part of the Android stand-in: bitmaps. A Bitmap carries the bytes of its JPEG file and the size read from its SOF header.
using System.IO;
using System.Threading.Tasks;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        readonly byte[] bytes;

        internal Bitmap(byte[] bytes, int width, int height)
        {
            this.bytes = bytes;
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(src.bytes, dstWidth, dstHeight);

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(bytes);
            return true;
        }

        public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream) => Task.FromResult(Compress(format, quality, stream));

        public class CompressFormat : Java.Lang.Object
        {
            public static CompressFormat Jpeg { get; } = new CompressFormat();
            public static CompressFormat Png { get; } = new CompressFormat();
        }
    }

    public class BitmapFactory : Java.Lang.Object
    {
        /// <summary>The picture in the file, or null when it is missing or not a JPEG (Android gives null when it cannot decode).</summary>
        public static Bitmap DecodeFile(string pathName) => Decode(pathName, 1);

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (!opts.InJustDecodeBounds) return Decode(pathName, opts.InSampleSize);
            var size = Decode(pathName, 1);
            opts.OutWidth = size?.Width ?? -1;
            opts.OutHeight = size?.Height ?? -1;
            return null;
        }

        public static Task<Bitmap> DecodeFileDescriptorAsync(Java.IO.FileDescriptor fd, Rect outPadding, Options opts) => Task.FromResult(DecodeFile(fd.Path, opts));

        static Bitmap Decode(string path, int sample)
        {
            if (!File.Exists(path)) return null;
            var b = File.ReadAllBytes(path);
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) return null;
            // Walk the JPEG segments to a start-of-frame marker (C0-CF except C4, C8, CC).
            for (int i = 2; i + 8 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
            {
                int m = b[i + 1];
                if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    return new Bitmap(b, (b[i + 7] << 8 | b[i + 8]) / sample, (b[i + 5] << 8 | b[i + 6]) / sample);
            }
            return null;
        }

        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; } = 1;
            public int OutHeight { get; set; }
            public int OutWidth { get; set; }
        }
    }
}
