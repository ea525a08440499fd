// Stand-in for the Android platform: namespaces the app imports, filled as its files come into the build.
namespace Android.Widget { }
