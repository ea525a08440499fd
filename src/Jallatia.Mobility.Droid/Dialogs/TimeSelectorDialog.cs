/*
 * Wraps a TimePickerDialog in a DialogFragment. Interval, title and the 12-hour flag live in
 * Arguments, while the activity, start time and listener are plain fields set by reset. The picked
 * time is passed on as a step number, and cancelling tells the activity if it implements
 * IDialogCancelListener.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace Jallatia.Mobility.Droid.Dialogs
{
    /// <summary>
    /// Picks a time in steps of `interval` minutes: the listener's OnTimeSet gets the hour and the step number
    /// (minute / interval), which the caller multiplies back.
    /// </summary>
    public class TimeSelectorDialog : DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        private Activity _activity;
        private DateTimeOffset _time;
        private TimePickerDialog.IOnTimeSetListener _listener;
        private int _interval => Arguments.GetInt("interval");
        private string _title => Arguments.GetString("title");
        private bool _is12Hour => Arguments.GetBoolean("is12Hour");

        /// <summary>
        /// Used when the fragment is recreated; reset must then be called before the dialog is
        /// built, since _activity, _time and _listener are not restored.
        /// </summary>
        public TimeSelectorDialog() { }

        public TimeSelectorDialog(Activity activity, DateTimeOffset time, TimePickerDialog.IOnTimeSetListener listener, int interval, string title, bool is12Hour, bool cancelable)
        {
            reset(activity, time, listener);
            Arguments = new Bundle();
            Arguments.PutInt("interval", interval);
            Arguments.PutString("title", title);
            Arguments.PutBoolean("is12Hour", is12Hour);
            Cancelable = cancelable;
        }

        public void reset(Activity activity, DateTimeOffset time, TimePickerDialog.IOnTimeSetListener listener)
        {
            _activity = activity;
            // Converted to local time, so the picker opens at the local hour and minute.
            _time = time.ToLocalTime();
            _listener = listener;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = new TimePickerDialog(_activity, this, _time.Hour, _time.Minute, !_is12Hour);
            dialog.SetTitle(_title);
            return dialog;
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            // Integer division: with interval 15, minute 40 gives step 2, which the caller turns
            // back into 30; an interval of 0 throws DivideByZeroException.
            _listener.OnTimeSet(view, hourOfDay, minute / _interval);
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            (_activity as IDialogCancelListener)?.handleDialogCancel();
        }
    }
}
