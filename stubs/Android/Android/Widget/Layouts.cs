// Part of the Android stand-in: layouts and the other plain views (children kept, nothing laid out).
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public enum LayoutRules { CenterInParent = 13 }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }

        public virtual Orientation Orientation { get; set; }
        public virtual float WeightSum { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public float Weight { get; set; }
        }
    }

    public class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
    }

    public class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }

        public new class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }

            /// <summary>
            /// The rule is dropped here; Android records it on the params so the RelativeLayout
            /// places the child by it.
            /// </summary>
            public virtual void AddRule(LayoutRules verb) { }
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
    }

    public class Space : View
    {
        public Space(Context context) : base(context) { }
    }

    /// <summary>Keeps the drawable it is given; a bitmap or a resource becomes a drawable too.</summary>
    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public virtual Drawable Drawable { get; private set; }

        public virtual void SetImageBitmap(Bitmap bm) => (Picture, Drawable) = (bm, bm == null ? null : new Drawable());
        public virtual void SetImageDrawable(Drawable drawable) => (Picture, Drawable) = (null, drawable);
        /// <summary>The bitmap last set, for the device to show.</summary>
        public Bitmap Picture { get; private set; }

        // With an exact height the width follows the picture's proportions.
        public override void Measure(int widthMeasureSpec, int heightMeasureSpec) =>
            MeasuredWidth = Picture == null ? 0 : Picture.Width * (heightMeasureSpec & 0x3FFFFFFF) / Picture.Height;

        /// <summary>The image resource last set, for the device to show.</summary>
        public int ImageResource { get; private set; }

        /// <summary>
        /// Picture is not cleared, so the last bitmap still sets the width Measure gives; on
        /// Android the resource replaces the bitmap.
        /// </summary>
        public virtual void SetImageResource(int resId) { ImageResource = resId; Drawable = new Drawable(); }
        public virtual void SetAdjustViewBounds(bool adjustViewBounds) { }
        public virtual void SetMaxHeight(int maxHeight) { }
        public virtual void SetMaxWidth(int maxWidth) { }
        public virtual void SetScaleType(ScaleType scaleType) { }

        public sealed class ScaleType : Java.Lang.Object
        {
            public static ScaleType CenterInside { get; } = new ScaleType();
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>Shown toasts go to AndroidStub.Phone.Toasts.</summary>
    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        /// <summary>
        /// The duration is ignored; on Android it sets how long the toast stays shown.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public virtual void Show() => AndroidStub.Phone.Toasts.Add(text);
    }
}
