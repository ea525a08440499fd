// Replacement of the ExifLib package for this build: reads a JPEG's EXIF through MetadataExtractor and returns ExifLib's tag names and value types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.Jpeg;

namespace ExifLib
{
    public class ExifReader : IDisposable
    {
        private readonly Stream _stream;
        private readonly List<MetadataExtractor.Directory> _main, _gps;

        // Throws, as ExifLib does, when the stream is not a JPEG.
        public ExifReader(Stream stream)
        {
            _stream = stream;
            var directories = JpegMetadataReader.ReadMetadata(stream);
            _main = directories.Where(d => d is ExifIfd0Directory || d is ExifSubIfdDirectory).ToList();
            _gps = directories.OfType<GpsDirectory>().Cast<MetadataExtractor.Directory>().ToList();
        }

        // GPS tags (ids below 0x20) are read from the GPS IFD, the others from IFD0 and the Exif IFD.
        public bool GetTagValue<T>(ExifTags tag, out T result)
        {
            int id = (ushort)tag;
            var value = (id < 0x20 ? _gps : _main).Where(d => d.ContainsTag(id)).Select(d => d.GetObject(id)).FirstOrDefault();
            value = value switch
            {
                StringValue s => s.ToString(),
                Rational r => r.ToDouble(),
                Rational[] a => a.Select(r => r.ToDouble()).ToArray(),
                byte[] { Length: 1 } b => b[0],
                _ => value
            };
            result = value == null ? default : (T)value;
            return value != null;
        }

        public void Dispose() => _stream.Dispose();
    }

    // The tags a photo's metadata is read for (EXIF numbers); GPS tags are below 0x20.
    public enum ExifTags : ushort
    {
        GPSLatitudeRef = 0x1, GPSLatitude = 0x2, GPSLongitudeRef = 0x3, GPSLongitude = 0x4, GPSAltitude = 0x6,
        Make = 0x10F, Model = 0x110, Orientation = 0x112, DateTime = 0x132,
        DateTimeOriginal = 0x9003, DateTimeDigitized = 0x9004, MakerNote = 0x927C
    }
}
