// Stand-in for Java.Lang.Object, the base of the bound Java types.
namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject
    {
    }
}

namespace Android.Runtime
{
    public interface IJavaObject { }
}
