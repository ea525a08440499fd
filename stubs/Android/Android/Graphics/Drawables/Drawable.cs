// Part of the Android stand-in: drawables (nothing is drawn; the alpha asked for is kept).
namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public int Alpha { get; set; } = 255;

        public void SetAlpha(int alpha) => Alpha = alpha;
        public virtual void SetTint(int tintColor) { }
        public virtual ConstantState GetConstantState() => new ConstantState(this);

        /// <summary>NewDrawable gives another drawable of the same kind and values.</summary>
        public class ConstantState : Java.Lang.Object
        {
            readonly Drawable drawable;

            internal ConstantState(Drawable drawable) { this.drawable = drawable; }

            public virtual Drawable NewDrawable() => (Drawable)drawable.MemberwiseClone();
        }
    }

    public class GradientDrawable : Drawable
    {
        /// <summary>
        /// Ignored here; Android's GradientDrawable rounds its corners by this.
        /// </summary>
        public virtual void SetCornerRadius(float radius) { }
        public virtual void SetStroke(int width, Color color) { }
    }
}
