/*
 * A dialog fragment that shows a time entry in three text fields and checks the typed start and
 * end on Save. It writes them back into the same TimeBreakdownViewModel and hands that model to
 * IAddEditTimeListener; Delete passes only the entry's Id and SRID. The model and listener are
 * held in fields set by NewInstance, and nothing changes in the model until Save passes its check.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Jallatia.Mobility.Extensions;
using Jallatia.Mobility.ViewModels;

namespace Jallatia.Mobility.Droid.Dialogs
{
    public interface IAddEditTimeListener
    {
        void OnRequestSave(TimeBreakdownViewModel model);
        void OnRequestDelete(int Id, int SRID);
    }

    /// <summary>Edits a time entry: description, start and end (HH:mm, the end on the start's day).</summary>
    public class AddEditTimeDialog : DialogFragment
    {
        private IAddEditTimeListener _listener;
        private TimeBreakdownViewModel _model;

        public static AddEditTimeDialog NewInstance(IAddEditTimeListener listener, TimeBreakdownViewModel model, int position)
        {
            return new AddEditTimeDialog { _listener = listener, _model = model };
        }

        /// <summary>
        /// Replaces the listener that the Save and Delete clicks call.
        /// </summary>
        public void setListener(IAddEditTimeListener listener)
        {
            _listener = listener;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.TimeBreakdownEdit, container, false);
            var description = view.FindViewById<EditText>(Resource.Id.txtTimeDescription);
            var start = view.FindViewById<EditText>(Resource.Id.txtStartTime);
            var end = view.FindViewById<EditText>(Resource.Id.txtEndTime);
            var delete = view.FindViewById<Button>(Resource.Id.btnTimeDelete);
            description.Text = _model.Description;
            start.Text = _model.StartTime.toTimeDisplay();
            end.Text = _model.EndTime.toTimeDisplay();
            // An entry not saved yet has nothing to delete.
            delete.Visibility = _model.Id == 0 ? ViewStates.Gone : ViewStates.Visible;
            view.FindViewById<Button>(Resource.Id.btnTimeCancel).Click += (s, e) => Dismiss();
            delete.Click += (s, e) =>
            {
                Dismiss();
                // The dialog is dismissed first, and only then does the listener get the two ids.
                _listener.OnRequestDelete(_model.Id, _model.SRID);
            };
            view.FindViewById<Button>(Resource.Id.btnTimeSave).Click += (s, e) =>
            {
                // Both fields go through DateTime.TryParse, which puts a bare time on the current
                // day, so the two times compare within one day. For example, 23:00 to 01:00 fails
                // the check: the toast shows, the dialog stays open and the model is untouched.
                if (!DateTime.TryParse(start.Text, out var startTime) || !DateTime.TryParse(end.Text, out var endTime) || endTime <= startTime)
                {
                    Toast.MakeText(Activity, "Please enter a start time and a later end time.", ToastLength.Long).Show();
                    return;
                }
                _model.Description = description.Text;
                // Only the hour and minute are taken from the typed start and placed onto the
                // entry's own date in local time, so the entry keeps its day.
                _model.StartTime = _model.StartTime.ToLocalTime().SetHour(startTime.Hour).SetMinute(startTime.Minute);
                // The end is the new start plus the typed span. A start of 09:15 and an end of
                // 11:45 give an end 2 h 30 min after the stored start, on the same day.
                _model.EndTime = _model.StartTime + (endTime - startTime);
                Dismiss();
                _listener.OnRequestSave(_model);
            };
            return view;
        }
    }
}
