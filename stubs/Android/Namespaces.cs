// Part of the Android stand-in: namespaces the app imports but uses nothing from; each needs a type to exist in the assembly.
namespace Android.Media { class MediaScannerConnection { } }
namespace AndroidX.Annotation { class KeepAttribute { } }
namespace AndroidX.Core.Util { class ObjectsCompat { } }
namespace AndroidX.Core.View { class ViewCompat { } }
namespace Java.Lang.Ref { class Reference { } }
