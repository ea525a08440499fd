// Part of the Android stand-in: Instabug, built at the app's start; its feedback screen is counted, not drawn.
using Android.App;

namespace Com.Instabug.Library
{
    public static class Instabug
    {
        static bool built;

        public static int Shown { get; private set; }

        /// <summary>Opens the feedback screen; nothing happens before the app has built Instabug.</summary>
        public static void Show()
        {
            if (built) Shown++;
        }

        public class Builder
        {
            public Builder(Application application, string token) { }

            public void Build() => built = true;
        }
    }
}
