// Part of the Android stand-in: dialogs. A shown dialog is in AndroidStub.Phone.Dialogs until it is hidden or dismissed.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidStub;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context) { Context = context; }

        /// <summary>Run when the user cancels the dialog (back, or a picker's Cancel), and when it goes away.</summary>
        internal Action Canceled, Dismissed;

        public Context Context { get; }
        public string Title { get; private set; }
        public bool Cancelable { get; private set; } = true;

        public virtual void Show()
        {
            if (!Phone.Dialogs.Contains(this)) Phone.Dialogs.Add(this);
        }

        public virtual void Hide() => Phone.Dialogs.Remove(this);
        public virtual void Dismiss()
        {
            Phone.Dialogs.Remove(this);
            Dismissed?.Invoke();
        }
        public virtual void Cancel()
        {
            Dismiss();
            Canceled?.Invoke();
        }
        public virtual void SetCancelable(bool flag) => Cancelable = flag;
        public void SetTitle(string title) => Title = title;
    }

    /// <summary>Its buttons are real Buttons; a click runs the builder's handler and dismisses the dialog.</summary>
    public class AlertDialog : Dialog
    {
        internal readonly Dictionary<int, Button> Buttons = new Dictionary<int, Button>();

        public AlertDialog(Context context) : base(context) { }

        public string Message { get; private set; }
        public View View { get; internal set; }

        public virtual Button GetButton(int whichButton) => Buttons.GetValueOrDefault(whichButton);

        internal void AddButton(DialogButtonType which, string text, Action onClick)
        {
            var button = new Button(Context) { Text = text };
            button.SetOnClickListener(new ClickListener(() =>
            {
                onClick();
                Dismiss();
            }));
            Buttons[(int)which] = button;
        }
        public void SetMessage(string message) => Message = message;

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly Dictionary<DialogButtonType, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new();
            string title, message;
            View view;
            bool cancelable = true;

            public Builder(Context context) { this.context = context; }

            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public virtual Builder SetView(View view) { this.view = view; return this; }
            public virtual Builder SetCancelable(bool cancelable) { this.cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text, handler);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, Phone.String(textId), handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Neutral, text, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, Phone.String(textId), handler);

            Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons[which] = (text, handler);
                return this;
            }

            public virtual AlertDialog Create()
            {
                var dialog = new AlertDialog(context) { View = view };
                dialog.SetTitle(title);
                dialog.SetMessage(message);
                dialog.SetCancelable(cancelable);
                foreach (var (which, (text, handler)) in buttons)
                    dialog.AddButton(which, text, () => handler?.Invoke(dialog, new DialogClickEventArgs((int)which)));
                return dialog;
            }

            public virtual AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }

        sealed class ClickListener : Java.Lang.Object, View.IOnClickListener
        {
            readonly Action action;

            public ClickListener(Action action) { this.action = action; }

            public void OnClick(View v) => action();
        }
    }

    public enum ProgressDialogStyle { Spinner = 0 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }

        /// <summary>
        /// Ignores the style, unlike Android, where it chooses between a spinner and a horizontal
        /// bar.
        /// </summary>
        public virtual void SetProgressStyle(ProgressDialogStyle style) { }
    }

    /// <summary>The picker is a text field holding the time as HH:mm; OK hands the time it holds to the listener.</summary>
    public class TimePickerDialog : AlertDialog
    {
        public TimePickerDialog(Context context) : base(context) { }

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            var field = new EditText(context) { Text = $"{hourOfDay:00}:{minute:00}" };
            View = field;
            AddButton(DialogButtonType.Positive, "OK", () =>
            {
                var time = TimeSpan.Parse(field.Text);
                // The listener gets a new TimePicker rather than the one shown, unlike Android,
                // which passes the dialog's own picker.
                listener.OnTimeSet(new TimePicker(context), time.Hours, time.Minutes);
            });
            AddButton(DialogButtonType.Negative, "Cancel", () => Canceled?.Invoke());
        }

        public interface IOnTimeSetListener : Android.Runtime.IJavaObject
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }
}

namespace Android.App
{
    /// <summary>The picker is a text field holding the date as yyyy-MM-dd; OK hands it to the listener (months from 0).</summary>
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            var field = new EditText(context) { Text = $"{year:0000}-{month + 1:00}-{dayOfMonth:00}" };
            View = field;
            AddButton(DialogButtonType.Positive, "OK", () =>
            {
                var date = DateTime.ParseExact(field.Text, "yyyy-MM-dd", null);
                // As with the time picker, the listener gets a new DatePicker, not the dialog's
                // own one as in Android.
                listener.OnDateSet(new DatePicker(context), date.Year, date.Month - 1, date.Day);
            });
            AddButton(DialogButtonType.Negative, "Cancel", () => Canceled?.Invoke());
        }

        public interface IOnDateSetListener : Android.Runtime.IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }
}

namespace Android.Content
{
    /// <summary>
    /// Declares no members, unlike Android's interface, which has Cancel and Dismiss.
    /// </summary>
    public interface IDialogInterface : Android.Runtime.IJavaObject { }
}

namespace Android.Widget
{
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
    }
}
