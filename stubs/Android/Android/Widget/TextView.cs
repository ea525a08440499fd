// Part of the Android stand-in: text views and buttons (text and check state stored, events raised).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        IOnEditorActionListener onEditorAction;

        public TextView(Context context) : base(context) { }

        public string Text { get; set; } = "";
        /// <summary>
        /// Reading builds a new plain string from Text, so spans are lost; Android returns the
        /// stored sequence with its spans.
        /// </summary>
        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(Text); set => Text = value?.ToString() ?? ""; }
        public virtual string Hint { get; set; }
        public virtual InputTypes InputType { get; set; }
        public IKeyListener KeyListener { get; set; }
        public bool ShowSoftInputOnFocus { get; set; } = true;
        public virtual GravityFlags Gravity { get; set; }
        public virtual Typeface Typeface { get; set; }

        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>
        /// The buffer type is ignored; Android stores normal, spannable or editable text according
        /// to it.
        /// </summary>
        public void SetText(string text, BufferType type) => Text = text;
        public virtual void SetOnEditorActionListener(IOnEditorActionListener l) => onEditorAction = l;

        /// <summary>The keyboard's action key (e.g. Done) pressed in this view.</summary>
        public void OnEditorAction(ImeAction actionCode)
        {
            if (onEditorAction != null) onEditorAction.OnEditorAction(this, actionCode, null);
            else EditorAction?.Invoke(this, new EditorActionEventArgs(actionCode));
        }

        /// <summary>
        /// These five setters do nothing, unlike Android's: colour, size, padding and appearance
        /// stay as they were, and SetTypeface leaves the Typeface property unchanged.
        /// </summary>
        public virtual void SetIncludeFontPadding(bool includepad) { }
        public virtual void SetTextAppearance(Context context, int resId) { }
        public virtual void SetTextColor(Color color) { }
        public virtual void SetTextSize(ComplexUnitType unit, float size) { }
        public virtual void SetTypeface(Typeface tf, TypefaceStyle style) { }

        public interface IOnEditorActionListener : Android.Runtime.IJavaObject
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(ImeAction actionId) { ActionId = actionId; }

            public ImeAction ActionId { get; }
        }

        public class BufferType : Java.Lang.Object
        {
            public static BufferType Normal { get; } = new BufferType();
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context) : base(context) { }

        public virtual Drawable ButtonDrawable { get; private set; } = new Drawable();

        /// <summary>Setting a new state raises CheckedChange (and, for a radio button, the group's CheckedChange).</summary>
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (Parent as RadioGroup)?.Checked(this);
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>
        /// Ignores the id and stores a blank Drawable, where Android loads the drawable that id
        /// names.
        /// </summary>
        public virtual void SetButtonDrawable(int resId) => ButtonDrawable = new Drawable();

        public virtual void Toggle() => Checked = !Checked;

        // A click toggles the button, then runs the click listener.
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }

        // A checked radio button stays checked when clicked.
        public override void Toggle()
        {
            if (!Checked) Checked = true;
        }
    }

    /// <summary>Keeps at most one of its radio buttons checked and raises CheckedChange with the checked id.</summary>
    public class RadioGroup : LinearLayout
    {
        bool busy;

        public RadioGroup(Context context) : base(context) { }

        public int CheckedRadioButtonId { get; private set; } = -1;

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        // As on Android, a radio button without an id gets one when it joins the group.
        public override void AddView(View child, int index)
        {
            if (child is RadioButton && child.Id == -1) child.Id = GenerateViewId();
            base.AddView(child, index);
        }

        /// <summary>
        /// Android treats -1 as ClearCheck; this stub has no such case and looks -1 up like any id.
        /// </summary>
        public virtual void Check(int id) => ((RadioButton)FindViewById(id)).Checked = true;

        public virtual void ClearCheck() => Set(null);

        internal void Checked(CompoundButton button)
        {
            if (!busy) Set(button.Checked ? button : null);
        }

        void Set(CompoundButton button)
        {
            busy = true;
            for (int i = 0; i < ChildCount; i++)
                if (GetChildAt(i) is RadioButton b && b != button) b.Checked = false;
            busy = false;
            CheckedRadioButtonId = button?.Id ?? -1;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(CheckedRadioButtonId));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }

            public int CheckedId { get; }
        }
    }
}
