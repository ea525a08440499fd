using System;
using Android.Content;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace Jallatia.Mobility.Droid.Dialogs
{
    /// <summary>
    /// A date or time picker: starts at a value under a title, hands the picked value back; cancelling tells the activity.
    /// </summary>
    public abstract class PickerFragment : DialogFragment
    {
        protected DateTime _value;
        protected string _title;
        protected Action<DateTime> _onSelected;

        public override void OnCancel(IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            (Activity as IDialogCancelListener)?.handleDialogCancel();
        }
    }
}
