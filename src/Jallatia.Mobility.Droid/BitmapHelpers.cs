using Android.Graphics;

namespace Jallatia.Mobility.Droid
{
    public static class BitmapHelpers
    {
        // The picture at path, decoded at the largest power-of-two reduction still at least width x height.
        public static Bitmap LoadAndResizeBitmap(string path, int width, int height)
        {
            // This first pass reads only the image dimensions and allocates no pixels.
            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(path, options);

            int sample = 1;
            // Doubles the sample while one more halving still meets both bounds. For example, a
            // 4000x3000 file asked for 1000x700 gets 4 (1000x750), since 8 would give 500x375.
            while (options.OutWidth / (sample * 2) >= width && options.OutHeight / (sample * 2) >= height)
            {
                sample *= 2;
            }

            options.InSampleSize = sample;
            options.InJustDecodeBounds = false;
            return BitmapFactory.DecodeFile(path, options);
        }
    }
}
