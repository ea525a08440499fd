// Part of the Android stand-in: dialogs. A shown dialog is in AndroidStub.Phone.Dialogs until it is hidden or dismissed.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidStub;

namespace Android.App
{
    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        public string Title { get; private set; }
        public bool Cancelable { get; private set; } = true;

        public virtual void Show()
        {
            if (!Phone.Dialogs.Contains(this)) Phone.Dialogs.Add(this);
        }

        public virtual void Hide() => Phone.Dialogs.Remove(this);
        public virtual void Dismiss() => Phone.Dialogs.Remove(this);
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
                {
                    var button = new Button(context) { Text = text };
                    button.SetOnClickListener(new ClickListener(() =>
                    {
                        handler?.Invoke(dialog, new DialogClickEventArgs((int)which));
                        dialog.Dismiss();
                    }));
                    dialog.Buttons[(int)which] = button;
                }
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

        public virtual void SetProgressStyle(ProgressDialogStyle style) { }
    }

    public class TimePickerDialog : AlertDialog
    {
        public TimePickerDialog(Context context) : base(context) { }

        public interface IOnTimeSetListener : Android.Runtime.IJavaObject
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }
}
