/*
 * A time picker in 12-hour style that opens at _value's hour and minute and hands back _value's
 * date with the picked time.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace Jallatia.Mobility.Droid.Dialogs
{
    public class TimePickerFragment : PickerFragment, TimePickerDialog.IOnTimeSetListener
    {
        public static TimePickerFragment NewInstance(DateTime time, string title, Action<DateTime> onTimeSelected)
        {
            return new TimePickerFragment { _value = time, _title = title, _onSelected = onTimeSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = new TimePickerDialog(Activity, this, _value.Hour, _value.Minute, false);
            dialog.SetTitle(_title);
            return dialog;
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            // Seconds are dropped: a value of 14:07:30 and a pick of 16:45 give the same day at
            // 16:45:00.
            _onSelected(_value.Date.AddHours(hourOfDay).AddMinutes(minute));
        }
    }
}
