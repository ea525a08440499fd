// Stand-in for Android.App.Activity.
namespace Android.App
{
    public class Activity : Android.Views.ContextThemeWrapper
    {
    }
}

namespace Android.Views
{
    public class ContextThemeWrapper : Android.Content.ContextWrapper
    {
    }
}
