using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace Jallatia.Mobility.Droid.Dialogs
{
    public class TimePickerFragment : DialogFragment, TimePickerDialog.IOnTimeSetListener
    {
        private DateTime _time;
        private string _title;
        private Action<DateTime> _onTimeSelected;

        public static TimePickerFragment NewInstance(DateTime time, string title, Action<DateTime> onTimeSelected)
        {
            return new TimePickerFragment { _time = time, _title = title, _onTimeSelected = onTimeSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = new TimePickerDialog(Activity, this, _time.Hour, _time.Minute, false);
            dialog.SetTitle(_title);
            return dialog;
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            _onTimeSelected(_time.Date.AddHours(hourOfDay).AddMinutes(minute));
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            (Activity as IDialogCancelListener)?.handleDialogCancel();
        }
    }
}
