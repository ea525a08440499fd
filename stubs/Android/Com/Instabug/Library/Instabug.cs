// Part of the Android stand-in: Instabug's feedback screen (counted, not drawn).
namespace Com.Instabug.Library
{
    public static class Instabug
    {
        public static int Shown { get; private set; }

        public static void Show() => Shown++;
    }
}
