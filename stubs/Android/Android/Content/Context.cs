// Stand-in for Android.Content.Context.
namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
    }

    public class ContextWrapper : Context
    {
    }
}
