// Part of the Android stand-in: Android.Graphics values (colour, point, rectangle, typeface).
using System;
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Green => new Color(unchecked((int)0xFF008000));
        public static Color LightGray => new Color(unchecked((int)0xFFD3D3D3));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Transparent => new Color(0x00FFFFFF);

        public static implicit operator int(Color color) => color.argb;

        public static Color Rgb(int red, int green, int blue) => new Color(unchecked((int)0xFF000000) | red << 16 | green << 8 | blue);

        /// <summary>#RRGGBB or #AARRGGBB; anything else throws, as on Android.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only the hex forms are read here; Android's parseColor also accepts colour names
            // such as "red", which this stub rejects.
            if (colorString?.Length is not (7 or 9) || colorString[0] != '#') throw new ArgumentException("Unknown color: " + colorString);
            var v = uint.Parse(colorString.AsSpan(1), NumberStyles.AllowHexSpecifier);
            return new Color((int)(colorString.Length == 7 ? v | 0xFF000000 : v));
        }
    }

    public class Point : Java.Lang.Object
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class Rect : Java.Lang.Object { }

    public enum TypefaceStyle { Bold = 1 }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface CreateFromAsset(Content.Res.AssetManager mgr, string path) => new Typeface();
    }
}
