/*
 * Runs the scheduling step that asks whether the engineer can meet a service request's appointment
 * and, if not, when they can come instead. The view model arrives as JSON in the "model" intent
 * extra and picks one of three modes: reverse auction, a fixed hard ETA, or a window that the
 * engineer fills in. OnCreate wires the widgets, and the first window-focus callback supplies
 * display metrics. Only after both have run does init build the table of valid date ranges. A Next
 * tap validates the input, fills the view model's schedule fields, checks scheduling rules through
 * the service and then forwards the serialized model to the reminders or zero-travel activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using System;
using System.Collections.Generic;
using System.Globalization;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Newtonsoft.Json;
using Ninject;
using Jallatia.Mobility.Droid.Dialogs;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Graphics;
using System.Linq;
using Android.Graphics.Drawables;
using Jallatia.Mobility.Helpers;
using System.Threading.Tasks;

namespace Jallatia.Mobility.Droid {
    [Activity(Label = "jallatia.Mobility.Droid.SchedulingDates")]
    public partial class SchedulingDatesActivity : NavigationActivity, IDialogCancelListener, TimePickerDialog.IOnTimeSetListener {
        /// <summary>
        /// Deserialized from the incoming "model" extra, then changed by the click handlers and
        /// serialized again into the intent for the next activity.
        /// </summary>
        private MobileSchedulingViewModel      _viewModel;
        private InputMethodManager             _imm;
        private IMobileSchedulingService       _msService;
        private IAuthenticationService         _authService;
        private DisplayMetrics                 _displayMetrics;
        /// <summary>
        /// Set when the model carries a hard ETA; on a yes answer that exact time becomes both the
        /// start and the end of the schedule.
        /// </summary>
        private bool                           _isHardDateTime;
        /// <summary>
        /// Preformatted fixed date. When set, it fills the date field and locks it on a yes answer.
        /// </summary>
        private string                         _hardDate;
        /// <summary>
        /// Preformatted fixed time with the time zone abbreviation appended. It also decides
        /// whether the end of the schedule equals the start or comes two hours later.
        /// </summary>
        private string                         _hardTime;
        /// <summary>
        /// Set just before starting the next activity, so that OnResume knows the refresh state
        /// must be cleared when the user comes back.
        /// </summary>
        private bool                           _goingToNext;
        /// <summary>
        /// This flag and the next one gate init, which needs both the finished OnCreate and the
        /// display metrics from the first window-focus callback.
        /// </summary>
        private bool                           _createDone;
        private bool                           _windowFocusChangedDone;

        #region Lifecycle

        protected override void OnCreate(Bundle savedInstanceState) {
            base.OnCreate(savedInstanceState);

            // Inflates this screen into the content area supplied by the navigation base class.
            LayoutInflater.Inflate(Resource.Layout.SchedulingDates, ContentLayout);
            DrawerList.SetItemChecked(Position, true);
            _imm = (InputMethodManager) GetSystemService(InputMethodService);

            string jsonString = Intent.GetStringExtra("model");
            _viewModel = JsonConvert.DeserializeObject<MobileSchedulingViewModel>(jsonString);
            ActionBar.Title = $"Schedule SR{_viewModel.SRID}";

            _msService = App.Container.Get<MobileSchedulingService>();
            _authService = App.Container.Get<AuthenticationService>();

            refreshLayout.SetColorSchemeResources(Resource.Color.refresh_3, Resource.Color.refresh_2, Resource.Color.refresh_1);
            refreshLayout.Enabled = false;
            refreshLayout.Refreshing = false;

            try {
                // Closes any date or time picker fragment still registered under this screen's
                // tags, so no picker is left open when the screen is built.
                dismissOpenDialog();
            } catch (Exception e) {
                trackErrorAndReturnToLogin(e, "SchedulingDates", "OnCreate", 67, false, _viewModel.SRID);
            }

            // A hard ETA sets hard mode even for reverse auction, but the reverse-auction branch
            // below is checked first and so decides the display.
            if (_viewModel.hardEta != null) {
                _isHardDateTime = true;
            }
            if (_viewModel.reverseAuction) {
                // for reverse auction we aren't offering the reschedule date/time input 
                date1.Text          = _msService.getReverseAuctionDateTimeString(_viewModel);
                // Equal start and end mean a single point in time rather than a range, which is
                // why the wording changes.
                if (_viewModel.apptStart == _viewModel.apptEnd) {
                    question1.Text  = "Are you able to complete this SR at the following date and time?";
                } else {
                    question1.Text  = "Are you able to complete this SR at the following date and time frame?";
                }
                date1.Visibility      = ViewStates.Visible;
                dateTimeTable.Visibility = ViewStates.Gone;
                // Removing the table and adding it back at index 3 moves it within the layout. It
                // stays hidden until a "no" answer shows it as the preferred dispatch window.
                topLinearLayout.RemoveView(dateTimeTable);
                topLinearLayout.AddView(dateTimeTable, 3);
            } else if (_isHardDateTime) {
                date1.Text          = _viewModel.hardEta.Value.ToString("MM/dd/yyyy hh:mm tt") + " " + _viewModel.timeZoneAbbr;
                question1.Text      = "Are you able to complete this SR at the following date and time?";
                date1.Visibility      = ViewStates.Visible;
                dateTimeTable.Visibility = ViewStates.Gone;
            } else {
                question1.Text      = _msService.getDateTimeQuestion(_viewModel);
                date1.Visibility      = ViewStates.Gone;
                dateTimeTable.Visibility = ViewStates.Visible;
                // The fixed date and time are only stored here. They are applied to the input
                // fields when the user answers yes.
                if (_viewModel.hardDate != null) {
                    _hardDate       = _viewModel.hardDate.Value.ToString("MM/dd/yyyy");
                }

                if (_viewModel.hardTime != null) {
                    _hardTime       = _viewModel.hardTime.Value.ToString("hh:mm tt") + " " + _viewModel.timeZoneAbbr;
                }
            }

            yesNo.CheckedChange         += YesNo_CheckedChange;

            // Both fields suppress the keyboard and open a picker when they gain focus, so they
            // never take typed text.
            date.ShowSoftInputOnFocus   = false;
            date.FocusChange            += showDateDialog;

            time.ShowSoftInputOnFocus   = false;
            time.FocusChange            += showTimeDialog;

            buttonText.Text                     = "Next";
            updateButtonIcon("next");    
            buttonIcon.Click                    += Button_Click;
            buttonText.Click                    += Button_Click;

            _createDone = true;
            // Whichever of OnCreate and the first window-focus callback finishes second is the
            // call that actually builds the table.
            init();
        }

        public override void OnWindowFocusChanged(bool hasFocus) {
            base.OnWindowFocusChanged(hasFocus);
            // Only the first focus gain counts. Later focus changes must not add the rows to the
            // table a second time.
            if (_windowFocusChangedDone) { return; }
            if (_displayMetrics == null) { getMetrics(); }
            _windowFocusChangedDone = true;
            init();
        }

        private void init() {
            // No table is built in hard ETA mode, because its table is hidden there.
            if (_createDone && _windowFocusChangedDone && !_isHardDateTime) {
                // once the window has been created and display metrics are calculated, create the date/time table to show valid date ranges
                Dictionary<List<string>, string> dateTimeDict           = _msService.getDateTimeStrings(_viewModel);
                // Padding converted from density-independent units, for example 8 times a density
                // of 2.0 gives 16 pixels.
                int     padding                                         = (int) (8 * _displayMetrics.Density);
                GradientDrawable tableCellBackground                    = new GradientDrawable();
                tableCellBackground.SetCornerRadius(0);
                tableCellBackground.SetStroke(1, Color.Rgb(50, 50, 50)); // black
                TableRow.LayoutParams tableParams                       = new TableRow.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                TableRow.LayoutParams tableParams2                      = new TableRow.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);

                foreach (KeyValuePair<List<string>, string> entry in dateTimeDict) {
                    List<string> dateSubstrings         = entry.Key;
                    string timeString                   = entry.Value;
                    TableRow tableRow                   = new TableRow(this);

                    LinearLayout dateLinearLayout       = new LinearLayout(this);
                    dateLinearLayout.Orientation        = Orientation.Vertical;
                    dateLinearLayout.LayoutParameters   = tableParams;
                    // Each cell gets its own new drawable from the shared constant state rather
                    // than the same drawable instance.
                    dateLinearLayout.Background         = tableCellBackground.GetConstantState().NewDrawable();

                    // date substrings
                    for (int i = 0; i < dateSubstrings.Count; i++) {
                        string substr               = dateSubstrings[i];
                        int top                     = i == 0 ? padding : 0;
                        int bottom                  = i == dateSubstrings.Count - 1 ? padding : 0;
                        TextView textView           = new TextView(this);
                        textView.Text               = substr;
                        textView.SetPadding(padding, top, padding, bottom);
                        textView.SetTextSize(ComplexUnitType.Sp, 14);
                        dateLinearLayout.AddView(textView);
                    }

                    // time string
                    TextView timeTextView       = new TextView(this);
                    timeTextView.Text           = timeString;
                    timeTextView.SetPadding(padding, padding, padding, padding);
                    timeTextView.SetTextSize(ComplexUnitType.Sp, 14);
                    timeTextView.Background     = tableCellBackground.GetConstantState().NewDrawable();
                    timeTextView.Gravity        = GravityFlags.CenterVertical;
                    // Matching the parent height makes the time cell as tall as the stacked date
                    // cell beside it.
                    timeTextView.LayoutParameters = tableParams2;

                    tableRow.AddView(dateLinearLayout);
                    tableRow.AddView(timeTextView);
                    dateTimeTable.AddView(tableRow);
                }
            }
        }

        #endregion

        #region Event Handlers

        private async void Button_Click(object sender, EventArgs e) {
            // Ignores taps while a submission is in progress, so a double tap cannot start a
            // second run.
            if (refreshLayout.Refreshing) { return; }
            // The date and time fields are only required when they are shown, which is not the
            // case for a yes answer with a hard ETA or a reverse auction.
            if (dateTimeLinearLayout.Visibility == ViewStates.Visible) {
                if (string.IsNullOrEmpty(date.Text) || string.IsNullOrEmpty(time.Text)) {
                    Toast.MakeText(this, "Please enter a date and time", ToastLength.Long).Show();
                    return;
                }
            }

            // The service checks the entered moment against the view model only for a yes answer
            // with manual entry. A "no" answer skips this check.
            if (yes.Checked && dateTimeLinearLayout.Visibility == ViewStates.Visible) {
                string error    = _msService.enteredDateTimeError(getEnteredDtWithDiff(), _viewModel);
                if (error != null) {
                    Toast.MakeText(this, error, ToastLength.Long).Show();
                    return;
                }
            }

            if (_viewModel.reverseAuction && yes.Checked) {
                // for reverse auction, set dt to schedule to original appt start and end
                _viewModel.dtToScheduleStart = _viewModel.apptStart;
                _viewModel.dtToScheduleEnd = _viewModel.apptEnd;
            } else if (_isHardDateTime && yes.Checked) {
                _viewModel.dtToScheduleStart = _viewModel.hardEta;
                _viewModel.dtToScheduleEnd = _viewModel.hardEta;
            } else {
                // dtToScheduleStart is either (a) what the FE enters if they say yes and the date and time isnt fixed or (b) what FE enters if they say no
                _viewModel.dtToScheduleStart = DateTimeOffset.ParseExact(getEnteredDtWithDiff(), "MM/dd/yyyy hh:mm ttzzz", CultureInfo.CurrentCulture);
                if (_hardTime == null) {
                    _viewModel.dtToScheduleEnd = _viewModel.dtToScheduleStart.Value.AddHours(2); // if time is set - its not resizeable, if it isnt set it is two hours
                } else {
                    _viewModel.dtToScheduleEnd = _viewModel.dtToScheduleStart;
                }
            }

            // Records whether the engineer accepted the given window, after the schedule fields
            // are set.
            _viewModel.withinWindow = yes.Checked;

            // Refresh stays on while the rule check and the navigation run. Only the failure
            // paths, the "Change Date" choice and OnResume turn it off.
            startRefresh();
            await schedulingRuleViolations();
        }

        private string getEnteredDtWithDiff() {
            // Example: the date text, a space, the time text with its trailing time zone
            // abbreviation removed, and then the offset, giving a date followed by 09:30 AM-05:00
            // for an offset of -05:00.
            return date.Text + " " + time.Text.Replace(" " + _viewModel.timeZoneAbbr,"") + _viewModel.timeZoneGmtDiffColons;
        }

        private async Task schedulingRuleViolations() {
            // A "no" answer proposes a new time, so rules are not checked and an empty violation
            // list is passed on.
            if (no.Checked) {
                _viewModel.ruleViolations = new List<string>();
                await schedulingReminders();
                return;
            }

            int fieldEngineerId     = 0;
            try {
                fieldEngineerId     = await _authService.getUserId();
            } catch (Exception e) {
                // Without a user id the rules cannot be validated, so the method stops after
                // reporting the error.
                trackErrorAndReturnToLogin(e, "SchedulingDatesActivity", "schedulingRuleViolations", 291, true, _viewModel.SRID);
                return;
            }

            try {
                List<string> violations = await _msService.validateSchedulingRules(fieldEngineerId, _viewModel);
                if (violations.Count > 0) {
                    // Violations do not block the flow by themselves. The engineer either submits
                    // anyway, which stores the violations on the model, or goes back to change the
                    // date.
                    var builder = new AlertDialog.Builder(this)
                        .SetTitle("Unable to Confirm")
                        .SetMessage(string.Join("\n\n", violations.ToArray()))
                        .SetNegativeButton("Submit Date", async (object c, DialogClickEventArgs d) => {
                            // update the view model with the violations
                            _viewModel.ruleViolations = violations;
                            await schedulingReminders();
                        })
                        .SetPositiveButton("Change Date", (object c, DialogClickEventArgs d) => {
                            // Only this choice ends the refresh. The dialog cannot be cancelled,
                            // so one of its two buttons always decides what happens next.
                            endRefresh();
                        })
                        .SetCancelable(false);
                    builder.Create().Show();
                } else {
                    _viewModel.ruleViolations = new List<string>();
                    await schedulingReminders();
                }
            } catch (Exception e) {
                trackErrorAndReturnToLogin(e, "SchedulingDatesActivity", "schedulingRuleViolations", 325, false, _viewModel.SRID);
                Toast.MakeText(this, "An error has occurred. Please try again.", ToastLength.Long).Show();
                endRefresh();
            }
        }

        private async Task schedulingReminders() {
            try {
                // Both lists are fetched before branching, so the model sent forward carries both
                // of them whichever activity is chosen.
                _viewModel.siteRequirements = await _msService.getSiteRequirements(_viewModel.CTN);
                _viewModel.schedulingRequirements = await _msService.getFeSchedulingReminders(_viewModel.SRID);
                // Site requirements take precedence and are sent as requirement type 0. Scheduling
                // reminders are type 1 and are used only when there are no site requirements. With
                // neither, the flow goes straight to the zero-travel step.
                if (_viewModel.siteRequirements.Count > 0) {
                    _goingToNext        = true;
                    Intent intent       = new Intent(this, typeof(SchedulingRemindersActivity));
                    // The updated model goes forward as JSON in the same "model" extra that this
                    // activity reads in OnCreate.
                    intent.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
                    intent.PutExtra("requirementType", 0);
                    StartActivity(intent);
                } else if (_viewModel.schedulingRequirements.Count > 0) {
                    _goingToNext        = true;
                    Intent intent       = new Intent(this, typeof(SchedulingRemindersActivity));
                    intent.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
                    intent.PutExtra("requirementType", 1);
                    StartActivity(intent);
                } else {
                    _goingToNext        = true;
                    Intent intent       = new Intent(this, typeof(ZeroTravelActivity));
                    intent.PutExtra("model", JsonConvert.SerializeObject(_viewModel));
                    StartActivity(intent);
                }
            } catch (Exception e) {
                trackErrorAndReturnToLogin(e, "SchedulingDatesActivity", "schedulingReminders", 368, false, _viewModel.SRID);
                Toast.MakeText(this, "An error has occurred. Please try again.", ToastLength.Long).Show();
                endRefresh();
            }
        }

        private void YesNo_CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e) {
            if (yes.Checked) {
                // With free entry, a missing fixed time means the engineer chooses a start and the
                // window runs two hours from it. A fixed time means the window is exactly that
                // time.
                if (!_isHardDateTime && !_viewModel.reverseAuction) {
                    if (_hardTime == null) {
                        question2.Text          = "Please enter the starting date and time you are available within the above time frames. The end of the arrival window will be two hours after this time.";
                    } else {
                        question2.Text          = "Please enter the date and time you are available within the above time frame:";
                    }
                    question2.Visibility        = ViewStates.Visible;
                    dateTimeLinearLayout.Visibility = ViewStates.Visible;
                    // On a yes answer, fixed values are prefilled and locked so only the free
                    // parts can be edited.
                    if (_hardDate != null) {
                        date.Text               = _hardDate;
                        date.Enabled            = false;
                    }
                    if (_hardTime != null) {
                        time.Text               = _hardTime;
                        time.Enabled            = false;
                    }
                } else {
                    // Hard ETA and reverse auction already supply the time on a yes answer, so the
                    // entry fields are hidden.
                    question2.Visibility        = ViewStates.Gone;
                    dateTimeLinearLayout.Visibility = ViewStates.Gone;
                    if (_viewModel.reverseAuction) {
                        dateTimeTable.Visibility    = ViewStates.Gone;
                    }
                }
            } else {
                // The dispatch window table is shown only for reverse auction without a hard ETA.
                // Every other "no" case just asks for the closest available time.
                if (!_viewModel.reverseAuction || (_viewModel.reverseAuction && _isHardDateTime)) {
                    question2.Text              = "What is the closest date and time you are available?";
                } else {
                    question2.Text              = "This is the preferred dispatch window for this SR, when are you available?";
                    dateTimeTable.Visibility    = ViewStates.Visible;
                }
                question2.Visibility            = ViewStates.Visible;
                dateTimeLinearLayout.Visibility = ViewStates.Visible;
                // A "no" answer always unlocks both fields, even when fixed values had been
                // prefilled and locked.
                date.Enabled                    = true;
                time.Enabled                    = true;
            }
            // The Next button stays hidden until the user picks an answer for the first time.
            buttonLayout.Visibility             = ViewStates.Visible;
        }

        private void showDateDialog(object sender, View.FocusChangeEventArgs e) {
            // Only gaining focus opens the picker. The matching focus loss, caused by moving focus
            // to the top layout after a choice, is ignored.
            if (!e.HasFocus) { return; }
            _imm.HideSoftInputFromWindow(topLinearLayout.WindowToken, HideSoftInputFlags.None);
            EditText editText       = (EditText) sender;
            DatePickerFragment dp   = DatePickerFragment.NewInstance(getDefaultDateTime(editText), "Date",
                delegate (DateTime dateTime) {
                    editText.Text   = dateTime.ToString("MM/dd/yyyy");
                    // Moving focus away lets the next tap on the field raise a focus change again
                    // and reopen the picker.
                    topLinearLayout.RequestFocus();
                });
            dp.Show(SupportFragmentManager, "dateTag");
        }

        private void showTimeDialog(object sender, View.FocusChangeEventArgs e) {
            if (!e.HasFocus) { return; }
            _imm.HideSoftInputFromWindow(topLinearLayout.WindowToken, HideSoftInputFlags.None);
            EditText editText           = (EditText) sender;
            // The activity itself is passed as the listener, so the chosen value comes back
            // through OnTimeSet. The 15 sets quarter-hour steps.
            TimeSelectorDialog tsd      = new TimeSelectorDialog(this, getDefaultDateTime(editText),
                this, 15, "Time", false, false); // dont use 12h format b/c will throw an exception on certain phone models
            tsd.Show(SupportFragmentManager, "timeTag");
        }

        /// <summary>
        /// Dismisses a possible open dialog fragment i.e. DatePickerFragment or TimeSelectorDialog
        /// </summary>
        private void dismissOpenDialog() {
            string[] tags                   = new string[] { "dateTag", "timeTag" };
            AndroidX.Fragment.App.DialogFragment dialog = null;
            // Stops at the first fragment found. The as casts only accept a fragment of the
            // expected picker type.
            foreach (string tag in tags) {
                if (tag == "dateTag") {
                    dialog                  = SupportFragmentManager.FindFragmentByTag(tag) as DatePickerFragment;
                } else if (tag == "timeTag") {
                    dialog                  = SupportFragmentManager.FindFragmentByTag(tag) as TimeSelectorDialog;
                }
                if (dialog != null) {
                    dialog.Dismiss();
                    break;
                }
            }
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute) {
            // The code treats minute as a count of quarter-hour steps, so 2 becomes 30. Today's
            // date is used only to build a value, since just the hour and minute reach the text.
            DateTime chosenTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hourOfDay, minute * 15, 0);
            time.Text           = chosenTime.ToString("hh:mm tt") + " " + _viewModel.timeZoneAbbr;
            topLinearLayout.RequestFocus();
        }

        public void handleDialogCancel() {
            // Called when a picker is cancelled. It clears focus the same way a completed choice
            // does, so the field can reopen its picker.
            topLinearLayout.RequestFocus();
        }

        private void updateButtonIcon(string type) {
            // Looks up the font, glyph text and color for the given key in the shared scheduling
            // button table.
            IconInfo iconInfo           = Common.schedulingButtons[type];
            buttonIcon.Typeface         = Typeface.CreateFromAsset(Assets, iconInfo.fontPath);
            buttonIcon.Text             = iconInfo.statusText;
            buttonIcon.SetTextColor(Color.ParseColor(iconInfo.hexColor));
        }

        private DateTime getDefaultDateTime(EditText editText) {
            DateTime defaultDateTime; 
            if (!string.IsNullOrEmpty(editText.Text)) {
                // Either the date format or the time format is accepted. For a time-only string
                // such as 09:30 AM, parsing fills in the current date.
                defaultDateTime         = DateTime.SpecifyKind(DateTime.ParseExact(editText.Text.Replace(" " + _viewModel.timeZoneAbbr, ""), new[] { "MM/dd/yyyy", "hh:mm tt" }, CultureInfo.CurrentCulture, DateTimeStyles.None), DateTimeKind.Local);
            } else {
                // round up to the nearest 15 min (up to 'now')
                DateTimeOffset nowTimezone  = DateTimeOffset.UtcNow.AddTicks(_viewModel.timeZoneTicks);
                int[] fifteenMinIntervals   = new int[] { 0, 15, 30, 45 };
                int minToNearest            = nowTimezone.Minute;
                // Example: minute 7 matches at step 15 and gains 8 minutes, reaching :15. Minute
                // 52 matches at step 60 and gains 8 minutes, rolling into the next hour at :00.
                // Minutes already on a quarter hour stay unchanged.
                if (!fifteenMinIntervals.Contains(minToNearest)) {
                    for (int min = 15; min <= 60; min += 15) {
                        if (minToNearest < min) {
                            nowTimezone     = nowTimezone.AddMinutes(min - minToNearest);
                            break;
                        }
                    }
                }
                // The wall-clock part of the offset time is relabelled as local, so the pickers
                // show the request's time zone values.
                defaultDateTime             = DateTime.SpecifyKind(nowTimezone.DateTime, DateTimeKind.Local);
            }
            return defaultDateTime;
        }

        private void startRefresh() {
            refreshLayout.Refreshing = true;
            enableInputs(false);
        }

        private void endRefresh() {
            refreshLayout.Refreshing = false;
            enableInputs(true);
        }

        private void enableInputs(bool enable) {
            yes.Enabled                 = enable;
            no.Enabled                  = enable;
            buttonIcon.Clickable        = enable;
            buttonText.Clickable        = enable;
            // A fixed date or time stays locked while the answer is yes, so finishing a refresh
            // does not unlock a prefilled value.
            if (_hardDate == null || (_hardDate != null && no.Checked)) {
                date.Enabled            = enable;
            }
            if (_hardTime == null || (_hardTime != null && no.Checked)) {
                time.Enabled            = enable;
            }
            if (enable) {
                // The buttons are dimmed to half opacity while they cannot be clicked.
                buttonIcon.Alpha        = 1.0f;
                buttonText.Alpha        = 1.0f;
            } else {
                buttonIcon.Alpha        = 0.5f;
                buttonText.Alpha        = 0.5f;
            }
        }

        private void getMetrics() {
            Display display             = this.WindowManager.DefaultDisplay;
            // These metrics supply the density that init uses to size the cell padding.
            _displayMetrics             = new DisplayMetrics();
            display.GetMetrics(_displayMetrics);
        }

        #endregion

        #region Overrides

        protected override void OnResume() {
            base.OnResume();
            // On the first resume after OnCreate the flag is still false, so the refresh state
            // from OnCreate is left as it is.
            if (_goingToNext) {
                // only set progress bar to be invisible if user is re-entering this activity
                // because they clicked back on a subsequent activity
                endRefresh();
                _goingToNext = false; // intent has to be created again if user tries to go forward to next activity
            }
        }

        #endregion

    }
}
