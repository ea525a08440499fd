// Part of the Android stand-in: Android.Text and its Style and Method namespaces.
namespace Android.Text
{
    [System.Flags]
    public enum InputTypes
    {
        ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4, DatetimeVariationDate = 16, DatetimeVariationTime = 32,
        NumberFlagSigned = 4096, NumberFlagDecimal = 8192, TextFlagCapSentences = 16384
    }

    public enum SpanTypes { }

    public interface ISpanned : Java.Lang.ICharSequence { }

    public interface IInputFilter : Android.Runtime.IJavaObject
    {
        Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    /// <summary>The text only; spans are not drawn.</summary>
    public class SpannableString : Java.Lang.Object, ISpanned
    {
        readonly string source;

        public SpannableString(string source) { this.source = source; }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) { }

        public override string ToString() => source;
    }
}

namespace Android.Text.Style
{
    public class BulletSpan : Java.Lang.Object
    {
        public BulletSpan(int gapWidth) { }
    }
}

namespace Android.Text.Method
{
    public interface IKeyListener : Android.Runtime.IJavaObject { }

    public class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        /// <summary>
        /// The accepted characters are ignored here, whereas Android limits typed input to them.
        /// </summary>
        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener();
    }
}
