using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace Jallatia.Mobility.Droid.Dialogs
{
    public class DatePickerFragment : DialogFragment, DatePickerDialog.IOnDateSetListener
    {
        private DateTime _date;
        private string _title;
        private Action<DateTime> _onDateSelected;

        public static DatePickerFragment NewInstance(DateTime date, string title, Action<DateTime> onDateSelected)
        {
            return new DatePickerFragment { _date = date, _title = title, _onDateSelected = onDateSelected };
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Android counts months from 0.
            var dialog = new DatePickerDialog(Activity, this, _date.Year, _date.Month - 1, _date.Day);
            dialog.SetTitle(_title);
            return dialog;
        }

        public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
        {
            _onDateSelected(new DateTime(year, month + 1, dayOfMonth));
        }

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            (Activity as IDialogCancelListener)?.handleDialogCancel();
        }
    }
}
