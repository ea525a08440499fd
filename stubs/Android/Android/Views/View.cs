// Part of the Android stand-in: View and ViewGroup; a view stores its state, raises its events and keeps real children.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using AndroidStub;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum TextAlignment { Center = 4 }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824 }

    public interface IViewParent : Android.Runtime.IJavaObject { }

    public class View : Java.Lang.Object
    {
        static int nextId;
        IOnClickListener onClick;
        EventHandler click;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        public virtual int Id { get; set; } = -1;
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Clickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual bool ClipToOutline { get; set; }
        public virtual float Alpha { get; set; } = 1;
        public virtual Drawable Background { get; set; }
        /// <summary>Host: the colour SetBackgroundColor gave, shown by the device.</summary>
        public Color? BackgroundColor { get; private set; }
        public virtual TextAlignment TextAlignment { get; set; }
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        /// <summary>
        /// Always null here; on Android a view attached to a window returns that window's token.
        /// </summary>
        public IBinder WindowToken => null;

        // Nothing is laid out; only an image view measures itself (ImageView.Measure).
        public int Width => 0;
        public int MeasuredWidth { get; protected set; }

        /// <summary>
        /// Counts up from 1 with no upper bound, whereas Android wraps back to 1 past 0x00FFFFFF.
        /// </summary>
        public static int GenerateViewId() => ++nextId;

        // As in Xamarin, adding a Click handler makes the event the view's click listener, replacing one set before;
        // as in Android, a listener makes the view clickable.
        public event EventHandler Click { add { click += value; onClick = null; Clickable = true; } remove { click -= value; } }
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<LongClickEventArgs> LongClick;

        public virtual void SetOnClickListener(IOnClickListener l) { onClick = l; click = null; Clickable = true; }

        public virtual bool PerformClick()
        {
            if (onClick != null) onClick.OnClick(this);
            else if (click != null) click(this, EventArgs.Empty);
            else return false;
            return true;
        }

        public virtual bool PerformLongClick()
        {
            var e = new LongClickEventArgs(true);
            LongClick?.Invoke(this, e);
            return LongClick != null && e.Handled;
        }

        /// <summary>Takes the focus from the focused view; both get FocusChange.</summary>
        public bool RequestFocus()
        {
            // Focus is taken whatever the view's Focusable, Visibility or Enabled, whereas Android
            // returns false and keeps the old focus when the view cannot take it.
            var old = Phone.Focused;
            if (old == this) return true;
            Phone.Focused = this;
            old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        /// <summary>
        /// Android returns null for id -1 (NO_ID); here it matches a view whose Id was never set.
        /// </summary>
        public virtual View FindViewById(int id) => Id == id ? this : null;
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        /// <summary>
        /// A null tag throws here, whereas Android returns null for it.
        /// </summary>
        public virtual View FindViewWithTag(Java.Lang.Object tag) => tag.Equals(Tag) ? this : null;

        public virtual void BringToFront() { }
        public virtual void Invalidate() { }
        public virtual void Measure(int widthMeasureSpec, int heightMeasureSpec) { }
        public virtual void SetBackgroundColor(Color color) { BackgroundColor = color; }
        /// <summary>
        /// The resource is ignored and Background stays as it was, unlike Android, which loads it
        /// as the background.
        /// </summary>
        public virtual void SetBackgroundResource(int resid) { }
        public virtual void SetPadding(int left, int top, int right, int bottom) { }

        public interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }

            public bool HasFocus { get; }
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }

            public bool Handled { get; set; }
        }

        public class MeasureSpec : Java.Lang.Object
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => size & 0x3FFFFFFF | (int)mode;
        }
    }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => children.Count;

        public virtual View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child);
        }

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent.");
            children.Insert(index < 0 ? children.Count : index, child);
            child.Parent = this;
        }

        public virtual void RemoveView(View view)
        {
            if (children.Remove(view)) view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children) child.Parent = null;
            children.Clear();
        }

        public override View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (var child in children)
                if (child.FindViewById(id) is View found) return found;
            return null;
        }

        public override View FindViewWithTag(Java.Lang.Object tag)
        {
            if (tag.Equals(Tag)) return this;
            foreach (var child in children)
                if (child.FindViewWithTag(tag) is View found) return found;
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public virtual void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
