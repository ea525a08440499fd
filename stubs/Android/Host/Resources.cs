// Part of the Android stand-in: the app's resources: ids by name from its Resource class, values/ and layout/ XML read into stand-in views.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace AndroidStub
{
    public static partial class Phone
    {
        /// <summary>The app's resource id, e.g. Id("id", "btn_submit") is Resource.Id.btn_submit; 0 when there is none.</summary>
        public static int Id(string kind, string name) => (int?)ResourceClass(kind)?.GetField(name)?.GetValue(null) ?? 0;

        /// <summary>The name of the app's resource of that kind and id; null when there is none.</summary>
        public static string Name(string kind, int id) => ResourceClass(kind)?.GetFields().FirstOrDefault(f => f.GetValue(null) is int i && i == id)?.Name;

        /// <summary>The value of a string or colour resource, from Resources/values/strings.xml or colors.xml.</summary>
        public static string Value(string kind, int id) => Value(kind, Name(kind, id));

        internal static string String(int id) => id == Android.Resource.String.Cancel ? "Cancel" : Value("string", id);

        static string Value(string kind, string name) =>
            (string)XElement.Load(Path.Combine(AppDir, "Resources", "values", kind + "s.xml")).Elements(kind).FirstOrDefault(e => (string)e.Attribute("name") == name);

        static Type ResourceClass(string kind) => App.GetType(App.GetName().Name + ".Resource+" + char.ToUpper(kind[0]) + kind.Substring(1));

        // Resources/layout/NAME.xml, NAME being the layout's name in the Resource class.
        internal static View Inflate(Context context, int layout) =>
            Build(context, XElement.Load(Path.Combine(AppDir, "Resources", "layout", Name("layout", layout) + ".xml")));

        static View Build(Context context, XElement element)
        {
            var view = (View)Activator.CreateInstance(ViewType(element.Name.LocalName), context);
            foreach (var a in element.Attributes().Where(a => a.Name.Namespace == android))
                Set(view, a.Name.LocalName, a.Value);
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Build(context, child));
            return view;
        }

        // A plain name is an Android view (Button, ListView); a dotted one names its class (androidx..., com.google.android.material..., the app's).
        static Type ViewType(string name)
        {
            var full = name.StartsWith("com.google.") ? name.Substring(4) : name;
            return typeof(View).Assembly.GetTypes().Concat(App.GetTypes()).FirstOrDefault(t => typeof(View).IsAssignableFrom(t) && (name.Contains('.')
                ? string.Equals(t.FullName, full, StringComparison.OrdinalIgnoreCase)
                : t.Name == name && t.Namespace is "Android.Widget" or "Android.Views" or "Android.Webkit")) ?? throw new InvalidOperationException("No view type " + name);
        }

        static void Set(View view, string attribute, string value)
        {
            switch (attribute)
            {
                case "id": view.Id = Id("id", Ref(value)); break;
                case "text": ((TextView)view).Text = Text(value); break;
                case "hint": ((TextView)view).Hint = Text(value); break;
                case "visibility": view.Visibility = Enum.Parse<ViewStates>(value, true); break;
                case "enabled": view.Enabled = bool.Parse(value); break;
                case "checked": ((CompoundButton)view).Checked = bool.Parse(value); break;
                case "src": ((ImageView)view).SetImageResource(Id("drawable", Ref(value))); break;
                case "tag": view.Tag = value; break;
            }
        }

        static string Ref(string value) => value.Substring(value.IndexOf('/') + 1);

        static string Text(string value) => value.StartsWith("@string/") ? Value("string", Ref(value)) : value;
    }
}
