/*
 * A date picker that opens at _value under _title and calls _onSelected with the picked day; the
 * time of day is not kept.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace Jallatia.Mobility.Droid.Dialogs
{
    public class DatePickerFragment : PickerFragment, DatePickerDialog.IOnDateSetListener
    {
        public static DatePickerFragment NewInstance(DateTime date, string title, Action<DateTime> onDateSelected)
        {
            return new DatePickerFragment { _value = date, _title = title, _onSelected = onDateSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Android counts months from 0.
            var dialog = new DatePickerDialog(Activity, this, _value.Year, _value.Month - 1, _value.Day);
            dialog.SetTitle(_title);
            return dialog;
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            // Adds back the 1 taken off in OnCreateDialog: March arrives as 2 and becomes month 3,
            // at midnight.
            _onSelected(new DateTime(year, month + 1, dayOfMonth));
        }
    }
}
