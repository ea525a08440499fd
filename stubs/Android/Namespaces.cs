// Stand-in for the Android platform: namespaces the app imports, filled as its files come into the build.
namespace Android.App { }
namespace Android.Content { }
namespace Android.OS { }
namespace Android.Runtime { }
namespace Android.Views { }
namespace Android.Widget { }
