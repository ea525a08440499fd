// Part of the Android stand-in: the window of an activity, the layout inflater, the display and the options menu.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using AndroidStub;

namespace Android.Views
{
    public enum GravityFlags { CenterVertical = 16, Center = 17, Top = 48 }

    public enum SoftInput { StateAlwaysHidden = 3, StateVisible = 4 }

    [System.Flags]
    public enum ShowAsAction { Always = 2, WithText = 4 }

    public class Window : Java.Lang.Object
    {
        /// <summary>The content view the activity set.</summary>
        public View DecorView { get; internal set; }
        public SoftInput SoftInputMode { get; private set; }

        public virtual void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        internal LayoutInflater(Context context) { this.context = context; }

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Phone.Inflate(context, resource);
            // With a null root and attachToRoot true this throws, whereas Android returns the
            // inflated view.
            if (!attachToRoot) return view;
            root.AddView(view);
            return root;
        }
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>The phone's screen: 1080 x 1920 pixels at density 3.</summary>
    public class Display : Java.Lang.Object
    {
        /// <summary>
        /// Only Density is set; Android also fills the pixel sizes and dpi values, which are left
        /// untouched here.
        /// </summary>
        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.Density = 3;

        public void GetSize(Point outSize)
        {
            outSize.X = 1080;
            outSize.Y = 1920;
        }
    }

    public class KeyEvent : Java.Lang.Object { }

    public interface IMenu : Android.Runtime.IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        ISubMenu AddSubMenu(string title);
        IMenuItem GetItem(int index);
        int Size();
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Item { get; }
    }

    public interface IMenuItem : Android.Runtime.IJavaObject
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        ISubMenu SubMenu { get; }
        IMenuItem SetIcon(int iconRes);
        void SetShowAsAction(ShowAsAction actionEnum);
    }

    /// <summary>An options menu (or sub-menu) with its items in the order added.</summary>
    sealed class Menu : Java.Lang.Object, ISubMenu
    {
        readonly List<IMenuItem> items = new List<IMenuItem>();

        public IMenuItem Item { get; private set; }

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // The group and order are ignored and items stay in the order added, whereas Android
            // sorts them by order.
            var item = new MenuItem(itemId, title, null);
            items.Add(item);
            return item;
        }

        public ISubMenu AddSubMenu(string title)
        {
            var sub = new Menu();
            items.Add(sub.Item = new MenuItem(0, title, sub));
            return sub;
        }

        public IMenuItem GetItem(int index) => items[index];
        public int Size() => items.Count;

        sealed class MenuItem : Java.Lang.Object, IMenuItem
        {
            public MenuItem(int itemId, string title, ISubMenu subMenu)
            {
                ItemId = itemId;
                TitleFormatted = new Java.Lang.String(title);
                SubMenu = subMenu;
            }

            public int ItemId { get; }
            public Java.Lang.ICharSequence TitleFormatted { get; }
            public ISubMenu SubMenu { get; }
            public IMenuItem SetIcon(int iconRes) => this;
            public void SetShowAsAction(ShowAsAction actionEnum) { }
        }
    }
}
