/*
 * Shows one milestone of a service request, or the request-level closure step when a milestone
 * type group id is passed, and lets the user fill in its custom fields, attach photos, write
 * notes, place it on hold or submit it. OnCreate loads the request, the milestone or group
 * definition and the locally stored custom data, then fills the header and the action buttons.
 * OnWindowFocusChanged reads the display metrics, and init builds the sample photos and input
 * controls only once both have run. Every input control carries the id of its local custom-data
 * row in its Tag, which is how saving, validation and photo handling find the row to update.
 * Submitting validates the inputs, saves them locally and either posts them directly or first asks
 * for an explanatory note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Graphics;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.ViewModels;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Services;
using Ninject;
using Plugin.Media.Abstractions;
using Plugin.Media;
using ExifLib;
using Newtonsoft.Json;
using AndroidX.Core.Content;
using AndroidX.Core.Widget;
using static Plugin.Media.CrossMedia;
using AndroidX.AppCompat.Widget;
using System.IO;
using Android.Graphics.Drawables;
using Jallatia.Mobility.Droid.DeliverablePhotos;
using Android.Text.Method;
using Android.Webkit;
using Microsoft.AppCenter.Crashes;
using Android.Text;
using Android.Media;
using Jallatia.Mobility.Droid.Dialogs;

namespace Jallatia.Mobility.Droid
{
    /// <summary>
    /// Activity that also receives the cancel callback from the date and time pickers and the
    /// choice made in the photo selection dialog.
    /// </summary>
    [Activity(Label = "jallatia.Mobility.Droid.MilestoneDetails")]
    public class MilestoneDetailsActivity : NavigationActivity, Dialogs.IDialogCancelListener, DeliverablePhotos.IPhotoSelectionEvents
    {
        private RelativeLayout _relativeLayout;
        private LinearLayout _linearLayout;
        private View _enlargeOverlay;
        private ImageView _enlargedImage;
        private LinearLayout _customFieldsLayout;
        private SwipeRefreshLayout _refreshLayout;
        private HorizontalScrollView _samplePhotosScroll;
        private LinearLayout _samplePhotos;
        private TextView _writeNoteIcon;
        private TextView _placeOnHoldIcon;
        private TextView _submitIcon;
        private TextView _writeNoteText;
        private TextView _submitText;
        private TextView _placeOnHoldText;
        private InputMethodManager _imm;
        private DisplayMetrics _displayMetrics;
        private MilestoneService _milestoneService;
        private ServiceRequestService _requestService;
        /// <summary>
        /// Title views keyed by the custom field's own id, not its customFieldId; submit and
        /// validation turn the matching title red. Dictionary.Add throws if the same field id is
        /// displayed twice.
        /// </summary>
        private Dictionary<int, TextView> _titles = new Dictionary<int, TextView>();
        /// <summary>
        /// The radio groups, text boxes and spinners below are every editable control built for a
        /// custom field; each Tag holds the id of its local custom-data row, and saving, validation
        /// and enableInputs walk these lists.
        /// </summary>
        private List<RadioGroup> _radioGroups = new List<RadioGroup>();
        private List<EditText> _textBoxes = new List<EditText>();
        private List<Spinner> _spinners = new List<Spinner>();
        /// <summary>
        /// Maps a picture field's custom-data id to the child index of its thumbnail container
        /// inside _customFieldsLayout. The index is recorded when the container is appended, so it
        /// stays right only while no child is inserted before it.
        /// </summary>
        private Dictionary<int, int> _thumbnailContainerPositions = new Dictionary<int, int>();
        /// <summary>
        /// Maps an image Tag ("customDataId|guid" for attached photos, "samplePhoto&lt;fileId&gt;"
        /// for sample photos) to the full-size file, so an enlarged view can load the original
        /// instead of the small thumbnail.
        /// </summary>
        private Dictionary<string, string> _fullSizeImagePaths = new Dictionary<string, string>();
        /// <summary>
        /// init builds the views only after both of these flags are set, whichever of OnCreate and
        /// OnWindowFocusChanged finishes last.
        /// </summary>
        private bool _createDone;
        private bool _windowFocusChangedDone;
        /// <summary>
        /// These two flags make sure the custom fields and sample photos are added only once, even
        /// if init runs again.
        /// </summary>
        private bool _customFieldsDisplayStarted;
        private bool _samplePhotoDisplayStarted;
        /// <summary>
        /// Set by the first submit attempt and kept across recreation; missing required data blocks
        /// only that first attempt, later ones go on to the note dialog.
        /// </summary>
        private bool _submitAttempted;
        /// <summary>
        /// Set just before Finish after a successful submit, hold or a vanished milestone, so
        /// OnPause does not write the inputs back.
        /// </summary>
        private bool _autoExit;
        private int _milestoneId;
        private int _milestoneTypeId;
        private int _milestoneTypeGroupId;
        /// <summary>
        /// The request being viewed and the request the milestone belongs to; every edit, submit
        /// and photo action requires the two to be equal.
        /// </summary>
        private int _srId;
        private int _forSrId;
        /// <summary>
        /// Custom-data id of the picture field whose camera icon was tapped last; the photo
        /// callbacks attach the new image to this field.
        /// </summary>
        private int _activeImage;
        /// <summary>
        /// Tag of the image that was enlarged when the activity state was saved;
        /// redisplayEnlargedImage reopens it once the views exist.
        /// </summary>
        private string _enlargedTag = "";
        private ServiceRequestViewModel _sr;
        private MilestoneViewModel _milestone;
        private List<Data.Models.MilestoneTypeCustomFieldDataModel> _customFields;
        private List<Data.Models.MilestoneCustomDataLocalDataModel> _customDataLocal;
        /// <summary>
        /// For a milestone it comes from the loaded milestone; for the group it is derived from the
        /// request's status and closure flag.
        /// </summary>
        private MilestoneStatus _milestoneStatusEnum;
        /// <summary>
        /// Measure specs for thumbnails: any width, exactly the thumbnail height in pixels, so a
        /// measured image reports the width it will take in a row.
        /// </summary>
        private int _specWidth;
        private int _specHeight;
        /// <summary>
        /// Sizes in dp (text in sp); every use multiplies by _displayMetrics.Density to get pixels.
        /// </summary>
        private const int _fontSize = 14;
        private const int _thumbnailHeightDp = 60;
        private const int _thumbnailPaddingDp = 4;
        private const int _samplePhotoHeight = 70;
        /// <summary>
        /// Only these statuses allow editing; together with an open, own, in-progress request they
        /// decide whether inputs are enabled.
        /// </summary>
        private readonly List<MilestoneStatus> _editStatuses = new List<MilestoneStatus> { MilestoneStatus.InProgress, MilestoneStatus.SubmitForClosure };
        /// <summary>
        /// CallerLineNumber fills the parameter with the position of the call, so each error report
        /// records where in this class it was raised.
        /// </summary>
        private static int LineNumber([System.Runtime.CompilerServices.CallerLineNumber] int line = 0) => line;

        /// <summary>
        /// async void: each await returns control to the UI thread, so OnWindowFocusChanged can run
        /// before loading finishes, which is why init waits for _createDone.
        /// </summary>
        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout is inflated into the content area supplied by NavigationActivity, which
            // also provides DrawerList, Position and the action bar used next.
            LayoutInflater.Inflate(Resource.Layout.MilestoneDetails, ContentLayout);

            DrawerList.SetItemChecked(Position, true);
            ActionBar.Title = "Milestone Details";

            _milestoneService = App.Container.Get<MilestoneService>();
            _requestService = App.Container.Get<ServiceRequestService>();

            _imm = (InputMethodManager)GetSystemService(Context.InputMethodService);

            // Missing extras read as 0; a milestone type group id of 0 selects the
            // single-milestone path, any other value the request-level closure step.
            _milestoneId = Intent.GetIntExtra("milestoneId", 0);
            _milestoneTypeId = Intent.GetIntExtra("milestoneTypeId", 0);
            _milestoneTypeGroupId = Intent.GetIntExtra("milestoneTypeGroupId", 0);
            var milestoneNumber = Intent.GetIntExtra("milestoneNumber", 0);
            _srId = Intent.GetIntExtra("requestId", 0);
            _forSrId = Intent.GetIntExtra("forSrId", 0);
            // After recreation the submit-attempt flag and the enlarged image tag come back from
            // the bundle written in OnSaveInstanceState.
            if (savedInstanceState != null)
            {
                _submitAttempted = savedInstanceState.GetBoolean("submitAttempted");
                _enlargedTag = savedInstanceState.GetString("enlargedTag", "");
            }

            _enlargeOverlay = FindViewById<View>(Resource.Id.enlargeOverlay);
            _enlargeOverlay.Click += closeEnlargedThumbnail;

            _relativeLayout = FindViewById<RelativeLayout>(Resource.Id.milestoneDetailsRelativeLayout);
            _writeNoteIcon = FindViewById<TextView>(Resource.Id.writeNoteIcon);
            _submitIcon = FindViewById<TextView>(Resource.Id.submitIcon);
            _placeOnHoldIcon = FindViewById<TextView>(Resource.Id.placeOnHoldIcon);
            _writeNoteText = FindViewById<TextView>(Resource.Id.writeNoteText);
            _submitText = FindViewById<TextView>(Resource.Id.submitText);
            _placeOnHoldText = FindViewById<TextView>(Resource.Id.placeOnHoldText);

            _linearLayout = FindViewById<LinearLayout>(Resource.Id.linearLayout);
            // Kept invisible until init has built the custom fields, so the user never sees a
            // half-filled form.
            _linearLayout.Visibility = ViewStates.Invisible;

            _customFieldsLayout = FindViewById<LinearLayout>(Resource.Id.customFieldsLayout);
            _customFieldsLayout.WeightSum = 100;

            _refreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefresh);
            _refreshLayout.SetColorSchemeResources(Resource.Color.jallatia_orange, Resource.Color.jallatia_navy, Resource.Color.jallatia_dark_orange);
            // The refresh layout serves only as a busy spinner: swiping is off, and click handlers
            // treat Refreshing as "busy, ignore input".
            _refreshLayout.Enabled = false;
            _refreshLayout.Refreshing = true;

            _samplePhotosScroll = FindViewById<HorizontalScrollView>(Resource.Id.samplePhotosScroll);
            _samplePhotos = FindViewById<LinearLayout>(Resource.Id.samplePhotos);

            TextView milestoneStatus = FindViewById<TextView>(Resource.Id.milestoneDetailsStatus);
            TextView milestoneName = FindViewById<TextView>(Resource.Id.milestoneDetailsName);
            TextView expectedDuration = FindViewById<TextView>(Resource.Id.milestoneDetailsExpectedDuration);
            TextView installGuideLink = FindViewById<TextView>(Resource.Id.installGuideLink);
            TextView additionalNote = FindViewById<TextView>(Resource.Id.additionalNote);
            WebView milestoneDirections = FindViewById<WebView>(Resource.Id.milestoneDetailsDirections1);
            View separator2 = FindViewById<View>(Resource.Id.milestoneDetailsSeparator3);
            View separator3 = FindViewById<View>(Resource.Id.milestoneDetailsSeparator4);

            try
            {
                // Closes a date, time or photo dialog restored by the fragment manager, since the
                // fields those dialogs wrote into are rebuilt later in init. A failure here is
                // only reported and loading continues.
                dismissOpenDialog();
            }
            catch (Exception e)
            {
                trackErrorAndReturnToLogin(e, "MilestoneDetails", "OnCreate", LineNumber(), false, _srId, _milestoneId);
            }

            //sr stuff
            try
            {
                // The request is needed on both paths below, for the edit conditions and the group
                // status, so a failure here ends loading.
                _sr = await _requestService.GetMyServiceRequestBySRID(_srId);
            }
            catch (Exception e)
            {
                trackErrorAndReturnToLogin(e, "MilestoneDetails", "OnCreate", LineNumber(), true, _srId, _milestoneId);
                return;
            }

            string name;
            string addNote;
            string direction;
            int duration;

            if (_milestoneTypeGroupId == 0)
            {
                //milestone stuff
                Data.Models.MilestoneDataModel milestoneData;
                Data.Models.MilestoneTypeDataModel milestoneTypeData;
                try
                {
                    // The milestone, its type and its additional note are fetched separately and
                    // merged into one view model; any failure other than a vanished milestone is
                    // reported and loading stops.
                    milestoneData = await _milestoneService.getMilestoneFromApi(_milestoneId, _forSrId);
                    milestoneTypeData = await _milestoneService.getMilestoneTypeFromApi(_milestoneTypeId);

                    milestoneData.additionalNote = await _milestoneService.getAdditionalNoteFromApi(_milestoneId);

                    _milestone = _milestoneService.translateMilestoneDataToView(milestoneData, milestoneTypeData);
                }
                catch (MilestoneNotFoundException)
                {
                    milestoneNotFound();
                    return;
                }
                catch (Exception e)
                {
                    trackErrorAndReturnToLogin(e, "MilestoneDetails", "OnCreate", LineNumber(), true, _srId, _milestoneId);
                    return;
                }

                try
                {
                    // Loads the type's custom field definitions and has the service create any
                    // local data rows missing for them, so displayCustomFields can find a row for
                    // each field.
                    _customFields = _milestoneService.getMilestoneTypeCustomFieldsFromDatabase(_milestone.milestoneTypeId, true);
                    _milestoneService.createMissingCustomDataLocal(_milestoneId, true, _customFields, true);
                }
                catch (Exception e)
                {
                    trackErrorAndReturnToLogin(e, "MilestoneDetails", "OnCreate", LineNumber(), true, _srId, _milestoneId);
                    return;
                }

                // For milestones that are no longer being worked on (neither InProgress nor
                // OnHold) the local data is refreshed from the server using the stored hash; a
                // non-null result is a new hash that is saved. Editable milestones keep their
                // local, unsubmitted values.
                if (_milestone.status != MilestoneStatus.InProgress && _milestone.status != MilestoneStatus.OnHold)
                {
                    string newCustomDataHash;
                    try
                    {
                        newCustomDataHash = await _milestoneService.refreshMilestoneCustomData(_milestoneId, true, true, _milestone.milestoneTypeId, _milestone.customDataHash);
                    }
                    catch (MilestoneNotFoundException)
                    {
                        milestoneNotFound();
                        return;
                    }
                    catch (Exception e)
                    {
                        trackErrorAndReturnToLogin(e, "MilestoneDetails", "OnCreate", LineNumber(), true, _srId, _milestoneId);
                        return;
                    }
                    if (newCustomDataHash != null)
                    {
                        try
                        {
                            _milestoneService.updateCustomDataHash(_milestoneId, newCustomDataHash);
                        }
                        catch (Exception e)
                        {
                            trackErrorAndReturnToLogin(e, "MilestoneDetails", "OnCreate", LineNumber(), true, _srId, _milestoneId);
                            return;
                        }
                    }
                }
                // Reloads the local rows so they include anything created or refreshed above.
                refreshCustomDataLocal();

                // Logging in to the milestone is tried only for the milestone's own request while
                // it is in progress and closure is not requested. A null result keeps the
                // milestone as loaded and only shows a toast.
                if (_srId == _forSrId && _sr.Status == SRStatus.InProgress && !_sr.closureRequested)
                {
                    MilestoneViewModel updatedMilestone = null;
                    try
                    {
                        updatedMilestone = await _milestoneService.attemptMilestoneLogin(_milestone, milestoneTypeData);
                    }
                    catch (MilestoneNotFoundException)
                    {
                        milestoneNotFound();
                        return;

                    }
                    catch (Exception e)
                    {
                        trackErrorAndReturnToLogin(e, "MilestoneDetails", "OnCreate", LineNumber(), true, _srId, _milestoneId);
                        return;
                    }
                    if (updatedMilestone != null)
                    {
                        _milestone = updatedMilestone;
                    }
                    else
                    {
                        Toast.MakeText(this, "Failed to log in to milestone", ToastLength.Long).Show();
                    }
                }

                // The header values come from the view model, which also replaces the milestone
                // number taken from the intent.
                name = _milestone.name;
                addNote = milestoneData.additionalNote;
                direction = _milestone.directions;
                duration = _milestone.expectedDuration;
                milestoneNumber = _milestone.milestoneNumber;
                _milestoneStatusEnum = _milestone.status;
            }
            else
            {
                //milestone group stuff
                try
                {
                    // The group's custom fields and local data are keyed by the request id (false
                    // flag) rather than a milestone id, since the closure step belongs to the
                    // whole request.
                    await _milestoneService.getMilestoneTypeGroupFromApi(_milestoneTypeGroupId);
                    _customFields = _milestoneService.getMilestoneTypeCustomFieldsFromDatabase(_milestoneTypeGroupId, false);
                    _milestoneService.createMissingCustomDataLocal(_srId, false, _customFields, true);
                }
                catch (Exception e)
                {
                    trackErrorAndReturnToLogin(e, "MilestoneDetails", "OnCreate", LineNumber(), true, _srId, _milestoneId);
                    return;
                }

                // The group's data is refreshed from the server only once closure was requested or
                // the request is closed, i.e. when it can no longer be edited here.
                if (_sr.closureRequested || _sr.Status == SRStatus.Closed || _sr.Status == SRStatus.ClosedUA)
                {
                    string newCustomDataHash;
                    try
                    {
                        var request = _requestService.GetServiceRequestDataBySRID(_srId);
                        newCustomDataHash = await _milestoneService.refreshMilestoneCustomData(_srId, false, true, _milestoneTypeGroupId, request.milestoneGroupCustomDataHash);
                        if (newCustomDataHash != null)
                        {
                            _requestService.updateMilestoneGroupCustomDataHash(_srId, newCustomDataHash);
                        }
                    }
                    catch (Exception e)
                    {
                        trackErrorAndReturnToLogin(e, "MilestoneDetails", "OnCreate", LineNumber(), true, _srId, _milestoneId);
                        return;
                    }
                }
                refreshCustomDataLocal();

                //mg title is always this and direction is a constant
                name = "Site cleanup and submit for review";
                addNote = null;
                direction = "Clean up all trash/debris from the installation. Dispose of larger pieces of trash/debris in the customer's dumpster. Once complete, complete your myESP submission for TAC quality review. If there are any concerns, you will be contacted directly by a TAC agent. Otherwise, you will receive your closure code which signifies your release from site.";
                duration = 15;

                // Example: a request that is InProgress with closureRequested false gives
                // SubmitForClosure, the one editable group status; with closureRequested true it
                // gives SubmittedForClosure; a closed request gives SRClosed.
                if (_sr.Status == SRStatus.Closed || _sr.Status == SRStatus.ClosedUA)
                {
                    _milestoneStatusEnum = MilestoneStatus.SRClosed;
                }
                else if (!_sr.closureRequested)
                {
                    _milestoneStatusEnum = MilestoneStatus.SubmitForClosure;
                }
                else
                {
                    _milestoneStatusEnum = MilestoneStatus.SubmittedForClosure;
                }
            }

            // Statuses without an entry in the shared lookup hide the status line instead of
            // failing.
            if (Helpers.Common.milestoneStatuses.ContainsKey(_milestoneStatusEnum))
            {
                Helpers.IconInfo statusInfo = Helpers.Common.milestoneStatuses[_milestoneStatusEnum];
                milestoneStatus.Typeface = Typeface.CreateFromAsset(Assets, statusInfo.fontPath);
                milestoneStatus.Text = statusInfo.statusText;
                milestoneStatus.SetTextColor(Color.ParseColor(statusInfo.hexColor));
            }
            else
            {
                milestoneStatus.Visibility = ViewStates.Gone;
            }

            // Example: milestone number 3 named "Mount panel" reads "3. Mount panel".
            milestoneName.Text = String.Format("{0}. {1}", milestoneNumber, name);
            // A duration of 0 or less hides the line entirely.
            if (duration > 0)
            {
                expectedDuration.Text = String.Format("Expected Duration: {0} minutes", duration);
            }
            else
            {
                expectedDuration.Visibility = ViewStates.Gone;
            }

            installGuideLink.Visibility = ViewStates.Gone;

            // The note and its separator are shown or hidden together.
            if (addNote != null && addNote.Length > 0)
            {
                additionalNote.Text = addNote;
                additionalNote.Visibility = ViewStates.Visible;
                separator2.Visibility = ViewStates.Visible;
            }
            else
            {
                additionalNote.Visibility = ViewStates.Gone;
                separator2.Visibility = ViewStates.Gone;
            }

            // Directions are HTML; besides null and empty, the two empty-paragraph markups count
            // as no directions. They load into the WebView with zero body margin, 80% text zoom
            // and a transparent background.
            if (direction != null && direction.Length > 0 && direction != "<p><br></p>" && direction != "<p></p>")
            {
                WebSettings settings = milestoneDirections.Settings;
                settings.TextZoom = 80;
                milestoneDirections.SetBackgroundColor(Color.Transparent);

                milestoneDirections.Visibility = ViewStates.Visible;
                separator3.Visibility = ViewStates.Visible;

                milestoneDirections.LoadData("<body style='margin:0px; padding:0px;'>" + direction + "</body>", "text/html", "utf-8");
            }
            else
            {
                milestoneDirections.Visibility = ViewStates.Gone;
                separator3.Visibility = ViewStates.Gone;
            }

            // The same edit condition is repeated in addBoolean, addSpinner, addTextBox,
            // AddImage_Click, promptRemoveImage and enableInputs; all must agree for read-only
            // screens to stay read-only.
            if (_editStatuses.Contains(_milestoneStatusEnum) && !_sr.closureRequested && _srId == _forSrId && _sr.Status == SRStatus.InProgress)
            {

                // Only an in-progress milestone can be put on hold; for the closure step the hold
                // controls are made Invisible rather than Gone so they still take up their place
                // in the button row.
                if (_milestoneStatusEnum == MilestoneStatus.InProgress)
                {
                    _submitText.Text = "Submit";
                    updateButtonIcon("hold", _placeOnHoldIcon);
                    _placeOnHoldIcon.Visibility = ViewStates.Visible;
                    _placeOnHoldText.Visibility = ViewStates.Visible;
                    _placeOnHoldIcon.Click += onHoldButton_Click;
                    _placeOnHoldText.Click += onHoldButton_Click;
                }
                else if (_milestoneStatusEnum == MilestoneStatus.SubmitForClosure)
                {
                    _submitText.Text = "Submit for Closure";
                    _placeOnHoldIcon.Visibility = ViewStates.Invisible;
                    _placeOnHoldText.Visibility = ViewStates.Invisible;
                }

                updateButtonIcon("note", _writeNoteIcon);
                updateButtonIcon("submit", _submitIcon);
                _writeNoteIcon.Visibility = ViewStates.Visible;
                _submitIcon.Visibility = ViewStates.Visible;
                _writeNoteText.Visibility = ViewStates.Visible;
                _submitText.Visibility = ViewStates.Visible;

                // Icon and label share each handler, so tapping either one triggers the action.
                _writeNoteIcon.Click += noteButton_Click;
                _submitIcon.Click += submitButton_Click;
                _writeNoteText.Click += noteButton_Click;
                _submitText.Click += submitButton_Click;
            }
            else
            {
                // Without edit rights no action buttons are shown at all.
                _writeNoteIcon.Visibility = ViewStates.Gone;
                _submitIcon.Visibility = ViewStates.Gone;
                _placeOnHoldIcon.Visibility = ViewStates.Gone;

                _writeNoteText.Visibility = ViewStates.Gone;
                _submitText.Visibility = ViewStates.Gone;
                _placeOnHoldText.Visibility = ViewStates.Gone;
            }

            // Marks loading as finished; if the window already had focus, this init call builds
            // the views, otherwise the focus callback will.
            _createDone = true;

            init();
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Every pause writes the current inputs to local storage, except when the activity is
            // closing after a submit, hold or vanished milestone.
            if (!_autoExit)
            {
                saveNonFileValuesLocal();
            }
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);

            // Only the first focus change matters; later ones (dialogs, returning from the camera)
            // change nothing.
            if (_windowFocusChangedDone)
            {
                return;
            }
            // Display metrics must exist before init, since every dp-to-pixel conversion and the
            // thumbnail measure specs depend on them.
            if (_displayMetrics == null)
            {
                getMetrics();
            }

            _windowFocusChangedDone = true;

            init();
        }

        private void init()
        {
            // Runs the first time both OnCreate and the first focus change have finished; the
            // inner flags stop a later call from adding views twice.
            if (_createDone && _windowFocusChangedDone)
            {
                if (!_samplePhotoDisplayStarted)
                {
                    // Sample photos exist only for a single milestone; when none of the listed
                    // files is stored locally no view is added and the strip is hidden.
                    if (_milestoneTypeGroupId == 0 && _milestone.samplePhotos != null && _milestone.samplePhotos.Count > 0)
                    {
                        addSamplePhotos(_samplePhotos);
                        if (_samplePhotos.ChildCount == 0)
                        {
                            _samplePhotosScroll.Visibility = ViewStates.Gone;
                        }
                    }
                    else
                    {
                        _samplePhotosScroll.Visibility = ViewStates.Gone;
                    }
                }
                if (!_customFieldsDisplayStarted)
                {
                    displayCustomFields();
                }

                // Ends the busy spinner and reveals the form, then reopens any image that was
                // enlarged before recreation.
                _refreshLayout.Refreshing = false;
                _linearLayout.Visibility = ViewStates.Visible;

                redisplayEnlargedImage();
            }
        }

        private void displayCustomFields()
        {
            // Set first so a second init call cannot build the fields again, even when there are
            // none.
            _customFieldsDisplayStarted = true;

            if (_customFields.Count == 0)
            {
                _customFieldsLayout.Visibility = ViewStates.Gone;
                return;
            }

            _customFieldsLayout.Visibility = ViewStates.Visible;

            int customFieldsDisplayed = 0;
            int skippedCustomFields = 0;
            // Titles alternate between the navy and dark-orange colour resources in display order;
            // resetTitleColors applies the same pattern.
            Color titleColorEven = new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.jallatia_navy));
            Color titleColorOdd = new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.jallatia_dark_orange));
            foreach (Data.Models.MilestoneTypeCustomFieldDataModel customField in _customFields)
            {
                // Fields that are inactive, whose custom field is inactive or that are hidden from
                // the user get neither title nor control.
                if (!customField.customFieldActive || !customField.active || !customField.feVisible)
                {
                    continue;
                }

                //find the custom data associated with this field
                Data.Models.MilestoneCustomDataLocalDataModel customData = _customDataLocal.Find(x => x.customFieldId == customField.customFieldId && x.component != "description" && x.component != "time");

                //in the event that customData.value is null (for whatever reason), replace with an empty string to avoid crashes later
                string dataValue;
                // If no local row matched, reading .value throws; the field is then skipped
                // without a title, the error is reported, and only the first such field shows a
                // toast.
                try
                {
                    dataValue = (customData.value != null ? customData.value : "");
                }
                catch (Exception e)
                {
                    trackErrorAndReturnToLogin(e, "MilestoneDetails", "displayCustomFields", LineNumber(), false, _srId, _milestoneId);
                    if (skippedCustomFields == 0)
                    {
                        Toast.MakeText(this, "An error has occurred making at least one of the data entry fields unavailable. Consider returning to the milestone list and then clicking on this milestone again.", ToastLength.Long).Show();
                    }
                    skippedCustomFields++;
                    continue;
                }

                // Only the first displayed title gets no top padding; the even/odd count picks the
                // colour, so the first is navy, the second dark orange.
                addCustomFieldTitle(customField, customFieldsDisplayed != 0, customFieldsDisplayed % 2 == 0 ? titleColorEven : titleColorOdd);
                customFieldsDisplayed++;

                switch (customField.fieldTypeDescription)
                {
                    // Document-type fields show only their title; no input is built, and types not
                    // listed here are handled the same way.
                    case "Document":
                    case "FormDocument":
                    case "SR Document":
                        break;
                    case "String":
                        EditText textBox = addTextBox();
                        textBox.Tag = customData.id;
                        textBox.Text = dataValue;
                        _textBoxes.Add(textBox);
                        break;
                    // Number allows signed decimals, phone number and IP address use the phone
                    // keypad. Each box takes half the row, with an equal-weight Space filling the
                    // other half.
                    case "Number":
                    case "Phone Number":
                    case "IP Address":
                        InputTypes inputType;
                        inputType = (customField.fieldTypeDescription == "Number" ? InputTypes.ClassNumber | InputTypes.NumberFlagSigned | InputTypes.NumberFlagDecimal : InputTypes.ClassPhone);
                        LinearLayout numberLinearLayout = createLinearLayout(-1);
                        EditText numberBox = addTextBox("", 50, numberLinearLayout, inputType);
                        addSpace(50, numberLinearLayout);
                        _customFieldsLayout.AddView(numberLinearLayout);
                        numberBox.Tag = customData.id;
                        numberBox.Text = dataValue;
                        _textBoxes.Add(numberBox);
                        break;
                    // Child 0 is Yes and child 1 is No. A single-character value "1" checks Yes,
                    // any other single character checks No, and an empty value leaves both
                    // unchecked.
                    case "Yes/No":
                        RadioGroup radioGroup = addBoolean();
                        radioGroup.Tag = customData.id;
                        radioGroup.ClearCheck();
                        if (dataValue.Length == 1)
                        {
                            if (Convert.ToInt32(dataValue) == 1)
                            {
                                ((RadioButton)radioGroup.GetChildAt(0)).Checked = true;
                            }
                            else
                            {
                                ((RadioButton)radioGroup.GetChildAt(1)).Checked = true;
                            }
                        }
                        _radioGroups.Add(radioGroup);
                        break;
                    // A saved value that is not among the options leaves the spinner on the
                    // "Select..." entry at position 0.
                    case "DropDownMenu":
                        Spinner spinner = addSpinner(customField.fieldTypeMask);
                        spinner.Tag = customData.id;
                        if (dataValue.Length > 0)
                        {
                            ArrayAdapter adapter = ((ArrayAdapter)spinner.Adapter);
                            int position = adapter.GetPosition(dataValue);
                            if (position >= 0)
                            {
                                spinner.SetSelection(position);
                            }
                        }
                        _spinners.Add(spinner);
                        break;
                    // Single date or time fields suppress the keyboard and open a picker when
                    // focused. A date already in MM/dd/yyyy form is 10 characters and shown as is,
                    // and a time in hh:mm tt form is 8; longer stored values are parsed and
                    // reformatted, and shorter ones leave the box empty.
                    case "Site Date":
                    case "TAC Date":
                    case "Site Time":
                    case "TAC Time":
                        LinearLayout singularLinearLayout = createLinearLayout(-1);
                        EditText dateTimeBox = addTextBox("", 50, singularLinearLayout, InputTypes.ClassDatetime | (customField.fieldTypeDescription.Contains("Date") ? InputTypes.DatetimeVariationDate : InputTypes.DatetimeVariationTime));
                        dateTimeBox.ShowSoftInputOnFocus = false;
                        if (customField.fieldTypeDescription.Contains("Date"))
                        {
                            dateTimeBox.FocusChange += showDateDialog;
                            if (dataValue.Length == 10)
                            {
                                dateTimeBox.Text = dataValue;
                            }
                            else if (dataValue.Length > 10)
                            {
                                DateTime tempDate = DateTime.Parse(dataValue);
                                dateTimeBox.Text = tempDate.ToString("MM/dd/yyyy");
                            }
                        }
                        else
                        {
                            dateTimeBox.FocusChange += showTimeDialog;
                            if (dataValue.Length == 8)
                            {
                                dateTimeBox.Text = dataValue;
                            }
                            else if (dataValue.Length > 8)
                            {
                                DateTime tempTime = DateTime.Parse(dataValue);
                                dateTimeBox.Text = tempTime.ToString("hh:mm tt");
                            }
                        }

                        addSpace(50, singularLinearLayout);
                        _customFieldsLayout.AddView(singularLinearLayout);
                        dateTimeBox.Tag = customData.id;
                        _textBoxes.Add(dateTimeBox);
                        break;

                    // A date-and-time field has two local rows: the main one holds the date and
                    // the row with component "time" holds the time. Both boxes share one row at
                    // equal weight and keep their own row id as Tag.
                    case "Site Date and Time":
                    case "TAC Date and Time":
                        Data.Models.MilestoneCustomDataLocalDataModel tempCustomData = _customDataLocal.Find(x => x.customFieldId == customField.customFieldId && x.component == "time");
                        LinearLayout dualLinearLayout = createLinearLayout(-1);
                        EditText dateBox = addTextBox("Date", 50, dualLinearLayout, InputTypes.ClassDatetime | InputTypes.DatetimeVariationDate);
                        dateBox.ShowSoftInputOnFocus = false;
                        dateBox.FocusChange += showDateDialog;
                        dateBox.Tag = customData.id;
                        dateBox.Text = dataValue;
                        EditText timeBox = addTextBox("Time", 50, dualLinearLayout, InputTypes.ClassDatetime | InputTypes.DatetimeVariationTime);
                        timeBox.ShowSoftInputOnFocus = false;
                        timeBox.FocusChange += showTimeDialog;
                        timeBox.Tag = tempCustomData.id;
                        timeBox.Text = (tempCustomData.value != null ? tempCustomData.value : "");
                        _customFieldsLayout.AddView(dualLinearLayout);
                        _textBoxes.Add(dateBox);
                        _textBoxes.Add(timeBox);
                        break;
                    // The camera icon carries the field's data id for AddImage_Click; the optional
                    // description box is bound to the row with component "description".
                    case "Picture":
                    case "Picture w/Description":
                        ImageView icon = addIcon(Resource.Drawable.camera);
                        icon.Tag = customData.id;
                        icon.Click += AddImage_Click;
                        if (customField.fieldTypeDescription == "Picture w/Description")
                        {
                            Data.Models.MilestoneCustomDataLocalDataModel tempCustomData2 = _customDataLocal.Find(x => x.customFieldId == customField.customFieldId && x.component == "description");
                            EditText descriptionBox = addTextBox("Explain your pictures");
                            descriptionBox.Tag = tempCustomData2.id;
                            descriptionBox.Text = (tempCustomData2.value != null ? tempCustomData2.value : "");
                            _textBoxes.Add(descriptionBox);
                        }
                        // An empty vertical container is appended for this field's thumbnails;
                        // addThumbnail adds horizontal rows of images to it.
                        LinearLayout thumbnailView = createLinearLayout(-1, Orientation.Vertical);
                        _customFieldsLayout.AddView(thumbnailView);
                        // The container was just appended, so its index is the last one: with 7
                        // children after AddView it is stored as 6.
                        int containerPosition = _customFieldsLayout.ChildCount - 1;
                        _thumbnailContainerPositions.Add(customData.id, containerPosition);

                        // The stored value is a JSON list of photos; each one becomes a thumbnail
                        // in the container just added.
                        if (dataValue != null && dataValue.Length != 0)
                        {
                            var jsonPhoto = JsonConvert.DeserializeObject<List<MilestonePhotoLocal>>(dataValue);
                            foreach (var photo in jsonPhoto)
                            {
                                addThumbnail(photo, customData.id);
                            }
                        }
                        break;
                }
            }

            // If every field was skipped, the section is hidden even though the list was not
            // empty.
            if (customFieldsDisplayed == 0)
            {
                _customFieldsLayout.Visibility = ViewStates.Gone;
            }
        }

        private void addCustomFieldTitle(Data.Models.MilestoneTypeCustomFieldDataModel customField, bool topMargin, Color color)
        {
            TextView titleView = new TextView(this);
            titleView.Text = customField.fieldName;
            titleView.SetTextSize(ComplexUnitType.Sp, _fontSize);
            titleView.SetTextColor(color);
            titleView.SetTypeface(null, TypefaceStyle.Bold);
            //set padding is setting padding in pixels, need to convert dp to pixels with screen density
            int newMargin = (int)(8 * _displayMetrics.Density);
            titleView.SetPadding(0, (topMargin ? newMargin : 0), 0, 0);
            _customFieldsLayout.AddView(titleView);
            // Keyed by the field's id so submit and validation can colour this title later.
            _titles.Add(customField.id, titleView);
        }

        /// <summary>
        /// Yes is added before No; displayCustomFields and saveNonFileValuesLocal rely on that
        /// order. Both buttons hide the keyboard when clicked.
        /// </summary>
        private RadioGroup addBoolean()
        {
            RadioButton yesButton = new RadioButton(this);
            yesButton.Text = "Yes";
            yesButton.SetTextSize(ComplexUnitType.Sp, _fontSize);
            yesButton.Click += Radio_Click;
            RadioButton noButton = new RadioButton(this);
            noButton.Text = "No";
            noButton.SetTextSize(ComplexUnitType.Sp, _fontSize);
            noButton.Click += Radio_Click;
            RadioGroup tempRadioGroup = new RadioGroup(this);
            tempRadioGroup.Orientation = Orientation.Horizontal;
            tempRadioGroup.AddView(yesButton);
            tempRadioGroup.AddView(noButton);
            // Without edit rights the buttons are disabled, so the saved answer is shown
            // read-only.
            if (!_editStatuses.Contains(_milestoneStatusEnum) || _sr.closureRequested || _srId != _forSrId ||
                _sr.Status != SRStatus.InProgress)
            {
                yesButton.Enabled = false;
                noButton.Enabled = false;
            }
            _customFieldsLayout.AddView(tempRadioGroup);
            return tempRadioGroup;
        }

        /// <summary>
        /// The pattern string is turned into the item list. Example: "^Red|Blue$" loses its leading
        /// ^ and trailing $ and becomes "Select...|Red|Blue", giving three items with the
        /// placeholder at position 0.
        /// </summary>
        private Spinner addSpinner(string options)
        {
            Spinner spinner = new Spinner(this, SpinnerMode.Dropdown);
            options = "Select...|" + options.TrimStart('^').TrimEnd('$');
            string[] spinnerItems = options.Split('|');
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, spinnerItems);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;
            if (!_editStatuses.Contains(_milestoneStatusEnum) || _sr.closureRequested || _srId != _forSrId ||
                _sr.Status != SRStatus.InProgress)
            {
                spinner.Enabled = false;
            }
            _customFieldsLayout.AddView(spinner);
            return spinner;
        }

        /// <summary>
        /// With the default weight of 100 no layout params are set and the box spans the section;
        /// any other weight is meant for sharing a horizontal row. A box goes into the given row,
        /// or directly into the custom fields section when none is given.
        /// </summary>
        private EditText addTextBox(string hintText = "", int weight = 100, LinearLayout horizontalLinearLayout = null, InputTypes inputType = (InputTypes.ClassText | InputTypes.TextFlagCapSentences), string acceptedDigits = null)
        {
            EditText textBox = new EditText(this);
            textBox.SetTextSize(ComplexUnitType.Sp, _fontSize);
            textBox.InputType = inputType;
            // When a digit set is given, the key listener limits typing to those characters.
            if (acceptedDigits != null)
            {
                DigitsKeyListener digits = DigitsKeyListener.GetInstance(acceptedDigits);
                textBox.KeyListener = digits; 
            }
            if (hintText.Length > 0)
            {
                textBox.Hint = hintText;
            }
            if (weight != 100)
            {
                LinearLayout.LayoutParams tempParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                tempParams.Weight = weight;
                textBox.LayoutParameters = tempParams;
            }
            // Without edit rights the box is disabled, so its value is shown read-only.
            if (!_editStatuses.Contains(_milestoneStatusEnum) || _sr.closureRequested || _srId != _forSrId ||
                _sr.Status != SRStatus.InProgress)
            {
                textBox.Enabled = false;
            }
            if (horizontalLinearLayout == null)
            {
                _customFieldsLayout.AddView(textBox);
            }
            else
            {
                horizontalLinearLayout.AddView(textBox);
            }
            return textBox;
        }

        /// <summary>
        /// Fills the remaining weight of a horizontal row so a half-width input stays left-aligned.
        /// </summary>
        private void addSpace(int weight, LinearLayout horizontalLinearLayout)
        {
            Space space = new Space(this);
            LinearLayout.LayoutParams tempParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            tempParams.Weight = weight;
            space.LayoutParameters = tempParams;
            horizontalLinearLayout.AddView(space);
        }

        /// <summary>
        /// Builds a square 35dp glyph icon (70px at density 2) whose text size shrinks or grows to
        /// fit, from 1 to 500 dp in 1 dp steps, then applies the glyph for the given type.
        /// </summary>
        private AppCompatTextView addTextIcon(string type)
        {
            AppCompatTextView icon = new AppCompatTextView(this);
            LinearLayout.LayoutParams imageParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            imageParams.Width = (int)(35 * _displayMetrics.Density);
            imageParams.Height = (int)(35 * _displayMetrics.Density);
            icon.LayoutParameters = imageParams;
            icon.Clickable = true;
            icon.Gravity = GravityFlags.Center;
            //removes top/bottom padding
            //https://stackoverflow.com/questions/14178873/vertical-align-inside-textview
            icon.SetIncludeFontPadding(false);
            //makes sure the text is centered correctly in the corresponding views (otherwise has extra bottom margin)
            //https://stackoverflow.com/questions/9449816/android-layout-center-with-more-space-at-bottom-than-at-top/60107336#60107336
            icon.TextAlignment = TextAlignment.Center;
            TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(icon, (int)(1 * _displayMetrics.Density), (int)(500 * _displayMetrics.Density), (int)(1 * _displayMetrics.Density), (int)ComplexUnitType.Dip);

            updateButtonIcon(type, icon);

            _customFieldsLayout.AddView(icon);

            return icon;
        }

        /// <summary>
        /// Hides the keyboard and moves focus to the main layout, so a text box that was being
        /// edited loses focus.
        /// </summary>
        private void Radio_Click(object sender, EventArgs e)
        {
            _imm.HideSoftInputFromWindow(_linearLayout.WindowToken, 0);
            _linearLayout.RequestFocus();
        }

        /// <summary>
        /// The width is a pixel value or a layout constant; -1 is MatchParent, as used for
        /// full-width rows.
        /// </summary>
        private LinearLayout createLinearLayout(int width, Orientation orientation = Orientation.Horizontal)
        {
            LinearLayout tempLinearLayout = new LinearLayout(this);
            tempLinearLayout.Orientation = orientation;
            LinearLayout.LayoutParams newParams = new LinearLayout.LayoutParams(width, ViewGroup.LayoutParams.WrapContent);
            tempLinearLayout.LayoutParameters = newParams;
            return tempLinearLayout;
        }

        /// <summary>
        /// Fires on focus changes. Once a date is chosen, focus moves back to the main layout so
        /// tapping the same box again is a new focus change and opens the picker again.
        /// </summary>
        private void showDateDialog(object sender, View.FocusChangeEventArgs e)
        {
            //On enter
            if (!e.HasFocus)
            {
                return;
            }
            _imm.HideSoftInputFromWindow(_linearLayout.WindowToken, 0);
            EditText editText = (EditText)sender;
            // The box's Tag leads to its local row, and that row's customFieldId leads to the
            // active field whose name becomes the picker title.
            Data.Models.MilestoneCustomDataLocalDataModel customDataLocal = _customDataLocal.Find(x => x.id == Convert.ToInt32(editText.Tag));
            Data.Models.MilestoneTypeCustomFieldDataModel customField = _customFields.Find(x => x.customFieldId == customDataLocal.customFieldId && x.active);
            DatePickerFragment frag = DatePickerFragment.NewInstance(getDefaultDateTime(editText), customField.fieldName, delegate (DateTime dateTime)
            {
                editText.Text = dateTime.ToString("MM/dd/yyyy");
                _linearLayout.RequestFocus();
            });
            frag.Show(SupportFragmentManager, "dateTag");
        }

        /// <summary>
        /// Works like showDateDialog but writes the time as hh:mm tt.
        /// </summary>
        private void showTimeDialog(object sender, View.FocusChangeEventArgs e)
        {
            //On enter
            if (!e.HasFocus)
            {
                return;
            }
            _imm.HideSoftInputFromWindow(_linearLayout.WindowToken, 0);
            EditText editText = (EditText)sender;
            Data.Models.MilestoneCustomDataLocalDataModel customDataLocal = _customDataLocal.Find(x => x.id == Convert.ToInt32(editText.Tag));
            Data.Models.MilestoneTypeCustomFieldDataModel customField = _customFields.Find(x => x.customFieldId == customDataLocal.customFieldId && x.active);
            TimePickerFragment frag = TimePickerFragment.NewInstance(getDefaultDateTime(editText), customField.fieldName, delegate (DateTime dateTime)
            {
                editText.Text = dateTime.ToString("hh:mm tt");
                _linearLayout.RequestFocus();
            });
            frag.Show(SupportFragmentManager, "timeTag");
        }

        /// <summary>
        /// Only text of date length (10) or time length (8) is parsed to seed the picker; anything
        /// else, including empty, starts at the current time.
        /// </summary>
        private DateTime getDefaultDateTime(EditText editText)
        {
            if (editText.Text.Length == 10 || editText.Text.Length == 8)
            {
                return DateTime.Parse(editText.Text);
            }
            return DateTime.Now;
        }

        /// <summary>
        /// Called when a picker is cancelled; moving focus away lets the next tap on the same box
        /// open the picker again.
        /// </summary>
        public void handleDialogCancel()
        {
            _linearLayout.RequestFocus();
        }

        /// <summary>
        /// Example: at density 3 the thumbnail height spec is exactly 180px, and the width stays
        /// unspecified so measuring reports each image's width at that height.
        /// </summary>
        private void getMetrics()
        {
            Display display = WindowManager.DefaultDisplay;
            _displayMetrics = new DisplayMetrics();
            display.GetMetrics(_displayMetrics);

            _specWidth = View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            _specHeight = View.MeasureSpec.MakeMeasureSpec((int)(_thumbnailHeightDp * _displayMetrics.Density), MeasureSpecMode.Exactly);
        }

        /// <summary>
        /// A milestone's rows are keyed by the milestone id, the closure step's rows by the request
        /// id.
        /// </summary>
        private void refreshCustomDataLocal()
        {
            if (_milestoneTypeGroupId == 0)
            {
                _customDataLocal = _milestoneService.getMilestoneCustomDataLocalForMilestoneFromDatabase(_milestoneId, true);
            }
            else
            {
                _customDataLocal = _milestoneService.getMilestoneCustomDataLocalForMilestoneFromDatabase(_srId, false);
            }
        }

        private void AddImage_Click(object sender, EventArgs e)
        {
            //perform these first two actions to remove focus from anything else (edit text, spanner, etc.)
            _imm.HideSoftInputFromWindow(_linearLayout.WindowToken, 0);
            _linearLayout.RequestFocus();

            // No photo can be added without edit rights or while an operation is in progress.
            if (!_editStatuses.Contains(_milestoneStatusEnum) || _sr.closureRequested || _refreshLayout.Refreshing ||
                _srId != _forSrId || _sr.Status != SRStatus.InProgress)
            {
                return;
            }

            ImageView imageView = (ImageView)sender;
            // Remembers which picture field is active; the photo dialog's choice is handled by
            // OnCaptureNewPhoto or OnSelectExistingPhoto.
            _activeImage = Convert.ToInt32(imageView.Tag);

            SelectPhotoDialog dialog = SelectPhotoDialog.NewInstance(this);
            dialog.Show(SupportFragmentManager, "dialog_photo");
        }

        /// <summary>
        /// Clears focus, then stops here without edit rights or while busy.
        /// </summary>
        private void AddFile_Click(object sender, EventArgs e)
        {
            _linearLayout.RequestFocus();

            if (!_editStatuses.Contains(_milestoneStatusEnum) || _sr.closureRequested || _refreshLayout.Refreshing ||
                _srId != _forSrId || _sr.Status != SRStatus.InProgress)
            {
                return;
            }
        }

        #region IPhotoSelectionEvents implementation

        /// <summary>
        /// async void, so every failure is caught here, reported and shown as a toast.
        /// </summary>
        public async void OnCaptureNewPhoto()
        {
            try
            {
                await CrossMedia.Current.Initialize();

                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    Toast.MakeText(this, "No camera is available", ToastLength.Long).Show();
                    return;
                }

                // The photo is scaled so its longer side is at most 1200px, compressed at quality
                // 95, keeps its metadata and is not saved to the gallery. A cancelled capture
                // returns null and nothing happens.
                var file = await CrossMedia.Current.TakePhotoAsync(new Plugin.Media.Abstractions.StoreCameraMediaOptions
                {
                    MaxWidthHeight = 1200,
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.MaxWidthHeight,
                    CompressionQuality = 95,
                    SaveMetaData = true,
                    SaveToAlbum = false
                });
                if (file == null)
                    return;

                var exif = getExif(file);

                // The service stores the image against the active field's row; the EXIF tags go
                // along as JSON, or null when none were read. The returned photo is then shown as
                // a thumbnail.
                MilestonePhotoLocal photo = _milestoneService.processNewImage(file, _customDataLocal, _activeImage, (exif.Count > 0 ? JsonConvert.SerializeObject(exif) : null));
                addThumbnail(photo, _activeImage);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                Toast.MakeText(this, e.Message, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Same flow as OnCaptureNewPhoto, but picking from the gallery.
        /// </summary>
        public async void OnSelectExistingPhoto()
        {
            try
            {
                await CrossMedia.Current.Initialize();

                if (!CrossMedia.Current.IsPickPhotoSupported)
                {
                    Toast.MakeText(this, "No gallery is available", ToastLength.Long).Show();
                    return;
                }

                var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions()
                {
                    SaveMetaData = true,
                    MaxWidthHeight = 1200,
                    PhotoSize = Plugin.Media.Abstractions.PhotoSize.MaxWidthHeight,
                    CompressionQuality = 95
                });
                if (file == null)
                    return;

                var exif = getExif(file);

                MilestonePhotoLocal photo = _milestoneService.processNewImage(file, _customDataLocal, _activeImage, (exif.Count > 0 ? JsonConvert.SerializeObject(exif) : null));
                addThumbnail(photo, _activeImage);
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                Toast.MakeText(this, e.Message, ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Tries every ExifTags value except MakerNote and keeps those the reader finds. A read
        /// failure is reported and whatever was collected so far is returned, possibly empty.
        /// </summary>
        private Dictionary<string, object> getExif(Plugin.Media.Abstractions.MediaFile file)
        {
            var exif = new Dictionary<string, object>();
            try
            {
                var tagValues = ((ExifTags[])Enum.GetValues(typeof(ExifTags))).Cast<ExifTags>();
                using (var reader = new ExifLib.ExifReader(file.GetStream()))
                {
                    foreach (var tagValue in tagValues)
                    {
                        if (tagValue == ExifTags.MakerNote)
                        {
                            continue;
                        }
                        object tagData;

                        bool valueRetrieved = reader.GetTagValue(tagValue, out tagData);
                        // Keyed by tag name; the ContainsKey check keeps Add from throwing if a
                        // name comes up twice.
                        if (valueRetrieved && !exif.ContainsKey(tagValue.ToString()))
                        {
                            exif.Add(tagValue.ToString(), tagData);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
            }
            return exif;
        }

        public void OnPhotoNotApplicable()
        {
            return;
        }

        #endregion

        /// <summary>
        /// Camera icon that marks a picture field: 35dp wide, with 4dp top padding.
        /// </summary>
        private ImageView addIcon(int imageResource)
        {
            ImageView icon = new ImageView(this);
            icon.SetImageResource(imageResource);
            icon.SetAdjustViewBounds(true);
            icon.SetPadding(0, (int)(4 * _displayMetrics.Density), 0, 0);
            LinearLayout.LayoutParams imageParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            imageParams.Width = (int)(35 * _displayMetrics.Density);
            icon.LayoutParameters = imageParams;
            _customFieldsLayout.AddView(icon);
            return icon;
        }

        /// <summary>
        /// Decodes the whole file into a bitmap at a fixed thumbnail height. Tap enlarges, long
        /// press offers removal; rounding with the circle background is applied only from API 21
        /// up, where ClipToOutline exists.
        /// </summary>
        private ImageView addImage(string imageWithPath, bool round = false)
        {
            ImageView image = new ImageView(this);
            image.SetImageBitmap(BitmapFactory.DecodeFile(imageWithPath));
            image.SetAdjustViewBounds(true);
            image.Click += enlargeThumbnail;
            image.LongClick += promptRemoveImage;
            image.SetPadding(0, (int)(4 * _displayMetrics.Density), (int)(4 * _displayMetrics.Density), 0);
            LinearLayout.LayoutParams imageParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            imageParams.Height = (int)(_thumbnailHeightDp * _displayMetrics.Density);
            image.LayoutParameters = imageParams;

            if (round && (int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                image.Background = ContextCompat.GetDrawable(this, Resource.Drawable.circle_bg);
                image.ClipToOutline = true;
            }

            return image;
        }

        /// <summary>
        /// Without edit rights or while busy, a long press does nothing.
        /// </summary>
        private void promptRemoveImage(object sender, View.LongClickEventArgs e)
        {
            _linearLayout.RequestFocus();
            if (!_editStatuses.Contains(_milestoneStatusEnum) || _sr.closureRequested || _refreshLayout.Refreshing ||
                _srId != _forSrId || _sr.Status != SRStatus.InProgress)
            {
                return;
            }
            ImageView imageView = (ImageView)sender;
            // The positive button is labelled "No" and closes the dialog without changes; the
            // negative button labelled "Yes" removes the photo.
            var builder = new AlertDialog.Builder(this).SetMessage("Remove this image?").SetPositiveButton("No", delegate (object sender2, DialogClickEventArgs args2)
            {
                return;
            }).SetNegativeButton("Yes", delegate (object sender3, DialogClickEventArgs args3)
            {
                // Each thumbnail sits in a horizontal row, and each row in the field's vertical
                // container.
                LinearLayout parentRow = (LinearLayout)imageView.Parent;
                LinearLayout thumbnailContainer = (LinearLayout)parentRow.Parent;
                parentRow.RemoveView(imageView);

                //shift thumbnails where applicable
                for (int i = 0; i < thumbnailContainer.ChildCount; i++)
                {
                    LinearLayout row = (LinearLayout)thumbnailContainer.GetChildAt(i);
                    int rowWidth = getThumbnailRowWidth(row);
                    if (rowWidth == 0)
                    {
                        thumbnailContainer.RemoveView(row);
                        i--; //to avoid skipping future rows
                        continue;
                    }
                    pullThumbnailsFromFollowingRows(i, thumbnailContainer, ref rowWidth);
                }

                // A thumbnail Tag is "customDataId|guid", as set in addThumbnail.
                var tagInfo = imageView.Tag.ToString().Split('|');
                string customDataLocalId = tagInfo[0];
                string guid = tagInfo[1];

                var customData = _customDataLocal.Find(x => x.id == Convert.ToInt32(customDataLocalId));
                var photoData = JsonConvert.DeserializeObject<List<MilestonePhotoLocal>>(customData.value);
                var photoToDelete = photoData.Find(x => x.guid == guid);

                //delete original and thumbnail images
                try
                {
                    // Both the original and its "_t" thumbnail are deleted; a delete failure is
                    // only reported and the photo is still removed from the data.
                    File.Delete(System.IO.Path.Combine(ConfigSettings.PersonalFolder, photoToDelete.fileName));

                    //thumbnail name includes '_t'
                    string thumbnailFilename = photoToDelete.fileName.Replace(photoToDelete.guid, photoToDelete.guid + "_t" );
                    File.Delete(System.IO.Path.Combine(ConfigSettings.PersonalFolder, thumbnailFilename));
                }
                catch (Exception err)
                {
                    Crashes.TrackError(err);
                }

                // When the last photo is removed the stored value becomes an empty string, not
                // "[]".
                photoData.RemoveAll(x => x.guid == guid);
                customData.value = photoData.Count > 0 ? JsonConvert.SerializeObject(photoData) : "";
                _milestoneService.saveCustomDataLocal(customData);
            });
            builder.Show();
            return;
        }

        /// <summary>
        /// Moves images from the start of each following row into the given row while they fit
        /// within the section width. Scanning stops at the first image that does not fit, so images
        /// keep their order.
        /// </summary>
        private void pullThumbnailsFromFollowingRows(int row1Index, LinearLayout thumbnailContainer, ref int rowWidth)
        {
            List<int> mapRow2 = new List<int>(); //marks children to be moved from the 2nd row

            //NOTE: must move images from the rows sequentially, and
            //stop trying to move images if there's not enough room
            bool emptySpace = false;
            LinearLayout row1 = (LinearLayout)thumbnailContainer.GetChildAt(row1Index);

            for (int i = row1Index + 1; i < thumbnailContainer.ChildCount; i++)
            {
                LinearLayout row2 = (LinearLayout)thumbnailContainer.GetChildAt(i);
                // Clears the indices collected for the previous row.
                mapRow2.RemoveAll(x => true); //reset

                for (int j = 0; j < row2.ChildCount; j++)
                {
                    ImageView image = ((ImageView)row2.GetChildAt(j));
                    //necessary to know what size the view is before adding it to the view
                    image.Measure(_specWidth, _specHeight);

                    if (rowWidth + image.MeasuredWidth < _customFieldsLayout.Width)
                    {
                        mapRow2.Add(j);
                        rowWidth = rowWidth + image.Width;
                    }
                    else
                    {
                        emptySpace = true;
                        break;
                    }
                }

                //shift thumbnails
                int childrenRemoved = 0;
                // Each removal shifts later children one place left, so the removed count is
                // subtracted. Example: indices [0, 1] take child 0, then the former child 1, now
                // at 1 - 1 = 0.
                foreach (int index in mapRow2)
                {
                    ImageView child = ((ImageView)row2.GetChildAt(index - childrenRemoved));
                    row2.RemoveView(child);
                    row1.AddView(child);
                    childrenRemoved++;
                }

                if (emptySpace)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Builds a separate full-screen copy over a visible overlay. Tapping the copy or the
        /// overlay closes it; while busy nothing is enlarged.
        /// </summary>
        private void enlargeThumbnail(object sender, EventArgs e)
        {
            _linearLayout.RequestFocus();
            if (_refreshLayout.Refreshing)
            {
                return;
            }
            ImageView imageView = (ImageView)sender;
            ImageView newImageView = new ImageView(this);
            // The "|enlarged" suffix keeps the copy's tag distinct; OnSaveInstanceState strips it
            // to remember which thumbnail was open.
            newImageView.Tag = String.Format("{0}|enlarged", imageView.Tag);
            newImageView.Click += closeEnlargedThumbnail;

            string fullSizeImagePath;
            // Uses the original file when its path is known and the file still exists; otherwise
            // it reuses the thumbnail's own drawable.
            if (_fullSizeImagePaths.TryGetValue(imageView.Tag.ToString(), out fullSizeImagePath) && File.Exists(fullSizeImagePath))
            {
                newImageView.SetImageBitmap(BitmapFactory.DecodeFile(fullSizeImagePath));
            }
            else
            {
                newImageView.SetImageDrawable(imageView.Drawable);
            }

            RelativeLayout.LayoutParams layout = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            //determines amount of margin on each side of the enlarged thumbnail
            int margin = (int)(8 * _displayMetrics.Density);
            layout.SetMargins(margin, margin, margin, margin);
            layout.AddRule(LayoutRules.CenterInParent);
            newImageView.LayoutParameters = layout;

            _enlargeOverlay.Visibility = ViewStates.Visible;
            _relativeLayout.AddView(newImageView);

            _enlargedImage = newImageView;
        }

        /// <summary>
        /// Runs from init once the fields are built. Sample photos are found by tag in the whole
        /// layout; attached photos are found inside their field's container through the data id in
        /// the first part of the tag. Clicking the found view goes through enlargeThumbnail as a
        /// tap would.
        /// </summary>
        private void redisplayEnlargedImage()
        {
            if (_customFieldsDisplayStarted && _enlargedTag.Length > 0)
            {
                View viewToEnlarge;
                if (_enlargedTag.Contains("samplePhoto"))
                {
                    viewToEnlarge = _linearLayout.FindViewWithTag(_enlargedTag);
                }
                else
                {
                    var tagInfo = _enlargedTag.Split('|');
                    if (tagInfo.Length == 2)
                    {
                        int thumbnailContainerPosition = _thumbnailContainerPositions[Convert.ToInt32(tagInfo[0])];
                        LinearLayout thumbnailContainer = (LinearLayout)_customFieldsLayout.GetChildAt(thumbnailContainerPosition);
                        viewToEnlarge = thumbnailContainer.FindViewWithTag(_enlargedTag);
                    }
                    else
                    {
                        viewToEnlarge = null;
                    }
                }
                if (viewToEnlarge != null)
                {
                    ImageView thumbnail = (ImageView)viewToEnlarge;
                    viewToEnlarge.PerformClick();
                }
                // Cleared so the image is reopened only once.
                _enlargedTag = "";
            }
        }

        /// <summary>
        /// Removes the copy and releases its drawable so the full-size bitmap is not kept.
        /// </summary>
        private void closeEnlargedThumbnail(object sender2, EventArgs e2)
        {
            _enlargeOverlay.Visibility = ViewStates.Gone;
            if (_enlargedImage != null)
            {
                _relativeLayout.RemoveView(_enlargedImage);
                _enlargedImage.SetImageDrawable(null);
                _enlargedImage = null;
            }

        }

        /// <summary>
        /// Measures each image at thumbnail height and adds up the widths: three images 80px wide
        /// give 240.
        /// </summary>
        private int getThumbnailRowWidth(LinearLayout row)
        {
            int rowWidth = 0;
            for (int i = 0; i < row.ChildCount; i++)
            {
                ImageView image = ((ImageView)row.GetChildAt(i));
                //necessary to know what size the view is before adding it to the view
                image.Measure(_specWidth, _specHeight);
                rowWidth += image.MeasuredWidth;
            }
            return rowWidth;
        }

        /// <summary>
        /// Adds to the field's last row, or starts a first row. A missing original file adds no
        /// image.
        /// </summary>
        private void addThumbnail(MilestonePhotoLocal photo, int id)
        {
            LinearLayout thumbnailContainer = (LinearLayout)_customFieldsLayout.GetChildAt(_thumbnailContainerPositions[id]);
            LinearLayout imagesRow;
            int rowWidth;
            if (thumbnailContainer.ChildCount == 0)
            {
                //first image
                imagesRow = createLinearLayout(ViewGroup.LayoutParams.WrapContent);
                thumbnailContainer.AddView(imagesRow);
                rowWidth = 0;
            }
            else
            {
                imagesRow = (LinearLayout)thumbnailContainer.GetChildAt(thumbnailContainer.ChildCount - 1);
                //necessary to know what size the view is before adding it to the view
                rowWidth = getThumbnailRowWidth(imagesRow);
            }

            string originalPhotoWithPath = System.IO.Path.Combine(ConfigSettings.PersonalFolder, photo.fileName);
            if (!File.Exists(originalPhotoWithPath))
            {
                return;
            }

            //NOTE: '_t' can not be added elsewhere or existing thumbnails will not be deleted
            string thumbnailFilename = photo.fileName.Replace(photo.guid, photo.guid + "_t");
            string thumbnailPhotoWithPath = System.IO.Path.Combine(ConfigSettings.PersonalFolder, thumbnailFilename);
            // A thumbnail is created once and reused; if creating it fails, the original is shown
            // instead.
            bool useThumbnail = true;
            //images are resized down to _thumbnailHeight if they don't already exist
            if (!File.Exists(thumbnailPhotoWithPath))
            {
                useThumbnail = resizeImage(originalPhotoWithPath, thumbnailPhotoWithPath, _thumbnailHeightDp);
            }
            ImageView image = addImage((useThumbnail ? thumbnailPhotoWithPath : originalPhotoWithPath));
            image.Tag = $"{id}|{photo.guid}";
            //necessary to know what size the view is before adding it to the view
            image.Measure(_specWidth, _specHeight);
            // Wraps to a new row when the image would overflow the section width. Example: a row
            // 300px wide plus a 90px image in a 360px section starts a new row 90px wide.
            if (rowWidth + image.MeasuredWidth > _customFieldsLayout.Width)
            {
                //make new row and put image there
                imagesRow = createLinearLayout(ViewGroup.LayoutParams.WrapContent);
                thumbnailContainer.AddView(imagesRow);
                rowWidth = image.MeasuredWidth;
            }
            else
            {
                rowWidth = rowWidth + image.MeasuredWidth;
            }

            // Add throws if the same field and guid are added twice.
            _fullSizeImagePaths.Add(image.Tag.ToString(), originalPhotoWithPath);

            imagesRow.AddView(image);
        }

        /// <summary>
        /// Scales to the given height in dp and keeps the aspect ratio. Example: 60dp at density 2
        /// is 120px; a 1200x900 image scales by 120/900 to width 160. A .png name writes PNG,
        /// anything else JPEG, at quality 95.
        /// </summary>
        private bool resizeImage(string originalPhotoWithPath, string newPhotoWithPath, int height)
        {
            try
            {
                using (Bitmap bmp = BitmapFactory.DecodeFile(originalPhotoWithPath))
                {
                    int newHeight = (int)(height * _displayMetrics.Density);
                    double scaleH = ((newHeight * 1.0) / (bmp.Height * 1.0));
                    int newWidth = (int)(bmp.Width * scaleH);
                    string[] extParts = newPhotoWithPath.Split('.');
                    string ext = extParts[extParts.Length - 1].ToLower();
                    using (Bitmap newBmp = Bitmap.CreateScaledBitmap(bmp, newWidth, newHeight, false))
                    {
                        using (FileStream file = new FileStream(newPhotoWithPath, FileMode.Create, FileAccess.Write))
                        {
                            Bitmap.CompressFormat compression;
                            if (ext == "png")
                            {
                                compression = Bitmap.CompressFormat.Png;
                            }
                            else
                            {
                                compression = Bitmap.CompressFormat.Jpeg;
                            }
                            newBmp.Compress(compression, 95, file);
                        }
                    }
                }
                // Success means the thumbnail file exists afterwards; any exception is reported
                // and returns false so the caller shows the original.
                if (File.Exists(newPhotoWithPath))
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                Crashes.TrackError(e);
                return false;
            }

        }

        /// <summary>
        /// Sample photos must already be stored locally under the file id; entries without a local
        /// file are skipped. The first photo has no left margin, the rest share one params object
        /// with a 4dp left margin.
        /// </summary>
        private void addSamplePhotos(LinearLayout samplePhotos)
        {
            _samplePhotoDisplayStarted = true;
            LinearLayout.LayoutParams photoParamsFirst = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            photoParamsFirst.Height = (int)(_samplePhotoHeight * _displayMetrics.Density);
            LinearLayout.LayoutParams photoParamsOther = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
            photoParamsOther.Height = (int)(_samplePhotoHeight * _displayMetrics.Density);
            photoParamsOther.LeftMargin = (int)(_thumbnailPaddingDp * _displayMetrics.Density);
            for (var i = 0; i < _milestone.samplePhotos.Count; i++)
            {
                APImilestoneTypeSamplePhoto samplePhoto = _milestone.samplePhotos[i];
                //filename is determined by storage controller in backend
                //it could be different from the filename in myESP
                string filename = String.Format("{0}.{1}", samplePhoto.file.id, samplePhoto.file.fileType.Replace(".", ""));
                string originalPhotoWithPath = System.IO.Path.Combine(ConfigSettings.PersonalFolder, filename);

                if (File.Exists(originalPhotoWithPath))
                {
                    string thumbnailFilename = String.Format("{0}_t.{1}", samplePhoto.file.id, samplePhoto.file.fileType.Replace(".", ""));
                    string thumbnailPhotoWithPath = System.IO.Path.Combine(ConfigSettings.PersonalFolder, thumbnailFilename);

                    bool useThumbnail = true;
                    if (!File.Exists(thumbnailPhotoWithPath))
                    {
                        useThumbnail = resizeImage(originalPhotoWithPath, thumbnailPhotoWithPath, _samplePhotoHeight);
                    }

                    ImageView sampleImageView = new ImageView(this);
                    sampleImageView.SetImageBitmap(BitmapFactory.DecodeFile(useThumbnail ? thumbnailPhotoWithPath : originalPhotoWithPath));

                    sampleImageView.SetAdjustViewBounds(true);
                    if (i > 0)
                    {
                        sampleImageView.LayoutParameters = photoParamsOther;
                    }
                    else
                    {
                        //no need for left-side margin
                        sampleImageView.LayoutParameters = photoParamsFirst;
                    }
                    // The "samplePhoto" prefix is what redisplayEnlargedImage looks for; sample
                    // photos can be enlarged but not long-pressed for removal.
                    sampleImageView.Tag = String.Format("samplePhoto{0}", samplePhoto.file.id);
                    sampleImageView.Click += enlargeThumbnail;
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                    {
                        sampleImageView.Background = ContextCompat.GetDrawable(this, Resource.Drawable.circle_bg);
                        sampleImageView.ClipToOutline = true;
                    }

                    _fullSizeImagePaths.Add(sampleImageView.Tag.ToString(), originalPhotoWithPath);

                    samplePhotos.AddView(sampleImageView);
                }
            }
        }

        /// <summary>
        /// Writes every text box, radio group and spinner back to its local row. Photos are not
        /// handled here; they are stored when added or removed.
        /// </summary>
        private void saveNonFileValuesLocal()
        {
            foreach (var textBox in _textBoxes)
            {
                var customData = _customDataLocal.Find(x => x.id == Convert.ToInt32(textBox.Tag));
                customData.value = textBox.Text.Trim();
                _milestoneService.saveCustomDataLocal(customData);
            }

            foreach (var radioGroup in _radioGroups)
            {
                var customData = _customDataLocal.Find(x => x.id == Convert.ToInt32(radioGroup.Tag));
                // Yes saves "1", No saves "0", nothing checked saves an empty string.
                if (((RadioButton)radioGroup.GetChildAt(0)).Checked)
                {
                    customData.value = "1";
                } else if (((RadioButton)radioGroup.GetChildAt(1)).Checked)
                {
                    customData.value = "0";
                }
                else
                {
                    customData.value = "";
                }
                _milestoneService.saveCustomDataLocal(customData);
            }

            foreach (var spinner in _spinners)
            {
                var customData = _customDataLocal.Find(x => x.id == Convert.ToInt32(spinner.Tag));
                //0 index is the "Select..." label
                if (spinner.SelectedItemPosition != 0)
                {
                    customData.value = spinner.SelectedItem.ToString();
                }
                else
                {
                    customData.value = "";
                }
                _milestoneService.saveCustomDataLocal(customData);
            }
        }

        /// <summary>
        /// With submit false it writes a plain note; with submit true the note explains missing
        /// data or overtime and a successful note is followed by the submission. The dialog cannot
        /// be dismissed by tapping outside.
        /// </summary>
        private void createNoteDialog(bool submit, string message="")
        {
            string submitText = (_milestoneTypeGroupId == 0 ? "Submit Milestone" : _submitText.Text);
            string submitInProgressText = (_milestoneTypeGroupId == 0 ? "Submitting Milestone..." : "Submitting for Closure...");

            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(submit ? submitText : _writeNoteText.Text);
            EditText noteText = new EditText(this);
            noteText.InputType = InputTypes.ClassText | InputTypes.TextFlagCapSentences;
            builder.SetView(noteText);
            builder.SetCancelable(false);
            // The builder's handlers do nothing; the real work is attached to the button after
            // Show, which keeps the dialog open on an empty note or a failed call.
            builder.SetPositiveButton(submit ? submitText : _writeNoteText.Text, delegate (object sender, DialogClickEventArgs args)
            {
                return;
            });
            builder.SetNegativeButton("Cancel", delegate (object sender, DialogClickEventArgs args)
            {
                return;
            });
            if (message != "")
            {
                builder.SetMessage(message);
            }
            //Show the dialog so that the positive button gets enabled
            AlertDialog dialog = builder.Show();

            // GetButton returns a button only after Show, so the handler is attached here.
            dialog.GetButton((int)DialogButtonType.Positive).Click += async (sender2, e2) =>
            {
                noteText.Text = noteText.Text.Trim();
                if (noteText.Text.Length == 0)
                {
                    Toast.MakeText(this, "Note field must not be empty", ToastLength.Long).Show();
                    return;
                }

                // Both buttons are disabled while the call runs, so a second tap cannot send the
                // note twice.
                dialog.GetButton((int)DialogButtonType.Positive).Enabled = false;
                dialog.GetButton((int)DialogButtonType.Negative).Enabled = false;
                dialog.GetButton((int)DialogButtonType.Positive).Text = (submit ? submitInProgressText : "Writing Note...");

                //Do API call for adding note
                bool milestoneNoteSuccess = true;
                // A milestone note goes to the milestone, a closure-step note to the request; a
                // different note category string is sent when submitting than for a plain note.
                if (_milestoneTypeGroupId == 0)
                {
                    MilestoneNoteResponseViewModel response;
                    try
                    {
                        response = await _milestoneService.addMilestoneNote(_milestone.id, noteText.Text, (submit ? "myESP exception" : "myESP note"));
                    }
                    catch (MilestoneNotFoundException)
                    {
                        milestoneNotFound();
                        return;
                    }
                    if (response == null)
                    {
                        milestoneNoteSuccess = false;
                    }
                }
                else
                {
                    bool success = await _requestService.addSrNote(_srId, noteText.Text, (submit ? "myESP exception" : "myESP note"));
                    if (!success)
                    {
                        milestoneNoteSuccess = false;
                    }
                }

                // On failure the buttons and label are restored so the user can try again.
                if (!milestoneNoteSuccess)
                {
                    dialog.GetButton((int)DialogButtonType.Positive).Enabled = true;
                    dialog.GetButton((int)DialogButtonType.Negative).Enabled = true;
                    dialog.GetButton((int)DialogButtonType.Positive).Text = (submit ? submitText : _writeNoteText.Text);
                    Toast.MakeText(this, "An error occurred while adding the note", ToastLength.Long).Show();
                    return;
                }

                if (!submit)
                {
                    Toast.MakeText(this, "Your note has been submitted", ToastLength.Long).Show();
                    dialog.Dismiss();
                }
                else
                {
                    // After a successful note the submission follows the same path as
                    // submitButton_Click when nothing is missing.
                    List<Data.Models.MilestoneCustomDataLocalDataModel> customDataToPost;
                    bool submitDone;
                    if (_milestoneTypeGroupId == 0)
                    {
                        customDataToPost = _milestoneService.getCustomDataToSubmit(_milestoneId, true, _customFields, _requestService.GetServiceRequestBySRID(_srId), true);
                        try
                        {
                            submitDone = await _milestoneService.attemptMilestoneSubmit(_milestone, customDataToPost);
                        }
                        catch (MilestoneNotFoundException)
                        {
                            milestoneNotFound();
                            return;
                        }

                    }
                    else
                    {
                        customDataToPost = _milestoneService.getCustomDataToSubmit(_srId, false, _customFields, _requestService.GetServiceRequestBySRID(_srId), true);

                        // The request is reloaded before submitting for closure; a non-null result
                        // is the new data hash, which is stored and counts as success.
                        _sr = await _requestService.GetMyServiceRequestBySRID(_srId);
                        var newCustomDataHash = await _milestoneService.attemptSubmitForClosure(_sr, customDataToPost);
                        if (newCustomDataHash != null)
                        {
                            submitDone = true;
                            _requestService.updateMilestoneGroupCustomDataHash(_srId, newCustomDataHash);
                        }
                        else
                        {
                            submitDone = false;
                        }
                    }

                    if (submitDone)
                    {
                        _autoExit = true;

                        // For closure the message depends on whether closure offloading is enabled
                        // for the request.
                        if (_milestoneTypeGroupId != 0)
                        {
                            Toast.MakeText(this, (_sr.closureOffloadingEnabled ? "Submission received.  You are approved to leave site. Close code will be provided within 24 hours." : "Submission received. Please remain on site until you receive a close code from TAC."), ToastLength.Long).Show();
                        }

                        Finish();
                    }
                    else
                    {
                        dialog.GetButton((int)DialogButtonType.Positive).Enabled = true;
                        dialog.GetButton((int)DialogButtonType.Negative).Enabled = true;
                        dialog.GetButton((int)DialogButtonType.Positive).Text = (submit ? submitText : _writeNoteText.Text);
                        Toast.MakeText(this, "An error occurred while submitting " + (_milestoneTypeGroupId == 0 ? "the milestone" : "for closure"), ToastLength.Long).Show();
                    }
                }
            };
        }

        private void noteButton_Click(object sender, EventArgs e)
        {
            createNoteDialog(false);
        }

        /// <summary>
        /// Saves the inputs before the call, because a successful hold sets _autoExit and OnPause
        /// then skips saving.
        /// </summary>
        private async void onHoldButton_Click(object sender, EventArgs e)
        {
            _refreshLayout.Refreshing = true;
            enableInputs(false);
            saveNonFileValuesLocal();

            bool onHoldDone;
            try
            {
                onHoldDone = await _milestoneService.attemptMilestonePlaceOnHold(_milestone);
            }
            catch (MilestoneNotFoundException)
            {
                milestoneNotFound();
                return;
            }
            if (onHoldDone)
            {
                _autoExit = true;
                Finish();
            }
            else
            {
                Toast.MakeText(this, "An error occurred while attempting to place the milestone on hold", ToastLength.Long).Show();
                _refreshLayout.Refreshing = false;
                enableInputs(true);
            }
        }

        private async void submitButton_Click(object sender, EventArgs e)
        {
            _refreshLayout.Refreshing = true;
            enableInputs(false);
            // Before closure, the milestone list is refreshed from the server; any milestone still
            // InProgress or OnHold is listed by name and stops the submit.
            if (_milestoneTypeGroupId != 0)
            {
                //check if any open milestones.  if so error out
                await _milestoneService.getMilestonesFromApi(_srId);

                var milestones = _milestoneService.getMilestonesForSr(_srId);
                var openMilestones = new List<string>();
                foreach (var milestone in milestones)
                {
                    if (milestone.status == MilestoneStatus.InProgress || milestone.status == MilestoneStatus.OnHold)
                    {
                        openMilestones.Add(milestone.name);
                    }
                }
                if (openMilestones.Count > 0)
                {
                    Toast.MakeText(this, "The following milestones are in an open status and must be submitted prior to submitting the SR for closure:\n\n" + String.Join("\n\n", openMilestones), ToastLength.Long).Show();
                    _refreshLayout.Refreshing = false;
                    enableInputs(true);
                    return;
                }

            }

            // Titles return to their alternating colours before validation and required checks
            // mark fields red again.
            resetTitleColors();

            // Invalid values (after any normalising by the service) stop the submit at once,
            // whether or not it was tried before.
            bool validated = validateData();
            if (!validated)
            {
                Toast.MakeText(this, "The highlighted fields contain invalid data. Please correct.", ToastLength.Long).Show();
                _refreshLayout.Refreshing = false;
                enableInputs(true);
                return;
            }

            // Inputs are saved first so the checks below read the values just entered.
            saveNonFileValuesLocal();

            bool requiredCustomDataMissing = false;
            bool dateIncompleteFound = false;
            // Counts filled parts per date-and-time field. Example: date filled and time empty
            // gives 1, which marks the field incomplete; 0 or 2 parts filled pass.
            var dateTimeParity = new Dictionary<int, int>();
            foreach (var customData in _customDataLocal)
            {
                var customField = _customFields.Find(x => x.customFieldId == customData.customFieldId);
                if (customField.fieldTypeDescription.Contains("Date and Time"))
                {
                    if (!dateTimeParity.ContainsKey(customField.id))
                    {
                        dateTimeParity.Add(customField.id, 0);
                    }
                    if (customData.value != null && customData.value.Length > 0)
                    {
                        dateTimeParity[customField.id]++;
                    }
                }
                // Only required fields are checked for missing values; their rows still count
                // toward date-and-time parity above.
                if (!customField.required)
                {
                    continue;
                }
                TextView title = _titles[customField.id];
                if (customData.value != null && customData.value.Length > 0)
                {
                    // A picture field, or a row with component "images", holding "[]" counts as
                    // empty; so does a dropdown holding "Select...".
                    if (customData.value == "[]" && (customField.fieldTypeDescription == "Picture" || customData.component == "images"))
                    {
                        requiredCustomDataMissing = true;
                        title.SetTextColor(Android.Graphics.Color.Red);
                    }
                    else if (customField.fieldTypeDescription == "DropDownMenu" && customData.value == "Select...")
                    {
                        requiredCustomDataMissing = true;
                        title.SetTextColor(Android.Graphics.Color.Red);
                    }
                }
                else
                {
                    requiredCustomDataMissing = true;
                    title.SetTextColor(Android.Graphics.Color.Red);
                }
            }

            foreach (var count in dateTimeParity)
            {
                if (count.Value == 1)
                {
                    TextView title = _titles[count.Key];
                    dateIncompleteFound = true;
                    title.SetTextColor(Android.Graphics.Color.Red);
                }
            }
            //missing required data only blocks the first submit; an incomplete date and time always blocks
            if ((!_submitAttempted & requiredCustomDataMissing) | dateIncompleteFound)
            {
                _submitAttempted = true;
                Toast.MakeText(this, "Whoops! It looks like we need additional information. Please review!", ToastLength.Long).Show();
                _refreshLayout.Refreshing = false;
                enableInputs(true);
                return;
            }
            //this flag is used to determine if an attempt has been made to click submit
            _submitAttempted = true;

            // Overtime is checked only for a single milestone, never for the closure step.
            bool exceededExpectedDurationResult = (_milestoneTypeGroupId == 0 ? _milestoneService.exceededExpectedDuration(_milestone) : false);

            // Missing data on a repeated attempt, or overtime, needs an explanatory note; the note
            // dialog then performs the submission.
            if (requiredCustomDataMissing || exceededExpectedDurationResult)
            {
                string dialogMessage = "";
                if (requiredCustomDataMissing && exceededExpectedDurationResult)
                {
                    dialogMessage = "Please explain why not all of the required fields were completed and why the time spent exceeded the expected duration";
                }
                else if (requiredCustomDataMissing)
                {
                    dialogMessage = "It looks like we're missing something. Please explain.";
                }
                else if (exceededExpectedDurationResult)
                {
                    dialogMessage = "This milestone has passed its expected duration. Please explain.";
                }
                _refreshLayout.Refreshing = false;
                enableInputs(true);
                createNoteDialog(true, dialogMessage);
            }
            else
            {
                List<Data.Models.MilestoneCustomDataLocalDataModel> customDataToPost;
                bool submitDone;
                if (_milestoneTypeGroupId == 0)
                {
                    customDataToPost = _milestoneService.getCustomDataToSubmit(_milestoneId, true, _customFields, _requestService.GetServiceRequestBySRID(_srId), true);
                    try
                    {
                        submitDone = await _milestoneService.attemptMilestoneSubmit(_milestone, customDataToPost);
                    }
                    catch (MilestoneNotFoundException)
                    {
                        milestoneNotFound();
                        return;
                    }

                }
                else
                {
                    customDataToPost = _milestoneService.getCustomDataToSubmit(_srId, false, _customFields, _requestService.GetServiceRequestBySRID(_srId), true);

                    _sr = await _requestService.GetMyServiceRequestBySRID(_srId);
                    var newCustomDataHash = await _milestoneService.attemptSubmitForClosure(_sr, customDataToPost);
                    if (newCustomDataHash != null)
                    {
                        submitDone = true;
                        _requestService.updateMilestoneGroupCustomDataHash(_srId, newCustomDataHash);
                    }
                    else
                    {
                        submitDone = false;
                    }
                }

                // On success _autoExit keeps OnPause from saving again before the activity closes.
                if (submitDone)
                {
                    _autoExit = true;

                    if (_milestoneTypeGroupId != 0)
                    {
                        Toast.MakeText(this, (_sr.closureOffloadingEnabled ? "Submission received.  You are approved to leave site. Close code will be provided within 24 hours." : "Submission received. Please remain on site until you receive a close code from TAC."), ToastLength.Long).Show();
                    }

                    Finish();
                }
                else
                {
                    Toast.MakeText(this, "An error occurred while submitting " + (_milestoneTypeGroupId == 0 ? "the milestone" : "for closure"), ToastLength.Long).Show();
                    _refreshLayout.Refreshing = false;
                    enableInputs(true);
                }
            }
        }

        /// <summary>
        /// Recolours titles by counting through the dictionary; the first entry counted gets navy,
        /// the next dark orange, and so on.
        /// </summary>
        private void resetTitleColors()
        {
            int customFieldsDisplayed = -1;
            Color titleColorEven = new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.jallatia_navy));
            Color titleColorOdd = new Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.jallatia_dark_orange));
            foreach (KeyValuePair<int, TextView> title in _titles)
            {
                customFieldsDisplayed++;
                title.Value.SetTextColor(customFieldsDisplayed % 2 == 0 ? titleColorEven : titleColorOdd);
            }
        }

        private bool validateData()
        {
            bool valid = true;
            //validate lengths, etc.
            foreach (var textBox in _textBoxes)
            {
                var customData = _customDataLocal.Find(x => x.id == Convert.ToInt32(textBox.Tag));
                var customField = _customFields.Find(x => x.customFieldId == customData.customFieldId);
                string input = textBox.Text;
                // The service can rewrite the input through ref; changed text is put back in the
                // box so the saved value matches what was checked.
                bool fieldValid = _milestoneService.validateCustomData(customField.fieldTypeDescription, ref input);
                if (textBox.Text != input)
                {
                    textBox.Text = input;
                }
                if (!fieldValid)
                {
                    valid = false;
                    TextView title = _titles[customField.id];
                    title.SetTextColor(Android.Graphics.Color.Red);
                }
            }

            return valid;
        }

        /// <summary>
        /// Disabling always applies, but re-enabling is refused when the screen has no edit rights,
        /// so read-only controls stay disabled after a failed action.
        /// </summary>
        public void enableInputs(bool enabled)
        {
            if (enabled && (!_editStatuses.Contains(_milestoneStatusEnum) || _sr.closureRequested ||
                _srId != _forSrId || _sr.Status != SRStatus.InProgress))
            {
                return;
            }

            _writeNoteIcon.Enabled = enabled;
            _submitIcon.Enabled = enabled;
            _writeNoteText.Enabled = enabled;
            _submitText.Enabled = enabled;
            // The hold controls exist only for a single milestone.
            if (_milestoneTypeGroupId == 0)
            {
                _placeOnHoldIcon.Enabled = enabled;
                _placeOnHoldText.Enabled = enabled;
            }
            foreach (var textBox in _textBoxes)
            {
                textBox.Enabled = enabled;
            }
            foreach (var radioGroup in _radioGroups)
            {
                for (int i = 0; i < radioGroup.ChildCount; i++)
                {
                    ((RadioButton)radioGroup.GetChildAt(i)).Enabled = enabled;
                }
            }
            foreach (var spinner in _spinners)
            {
                spinner.Enabled = enabled;
            }
        }

        /// <summary>
        /// Looks up the glyph, font and colour for "hold", "note" or "submit"; an unknown key
        /// throws.
        /// </summary>
        private void updateButtonIcon(string type, TextView icon)
        {
            var buttonChosen = Helpers.Common.milestoneButtons[type];
            icon.Typeface = Typeface.CreateFromAsset(Assets, buttonChosen.fontPath);
            icon.Text = buttonChosen.statusText;
            icon.SetTextColor(Color.ParseColor(buttonChosen.hexColor));
        }

        /// <summary>
        /// Sets _autoExit so the pause that follows Finish does not write to local rows of a
        /// milestone that no longer exists.
        /// </summary>
        private void milestoneNotFound()
        {
            Toast.MakeText(this, "The milestone no longer exists", ToastLength.Long).Show();
            _autoExit = true;
            Finish();
            return;
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutBoolean("submitAttempted", _submitAttempted);
            if (_enlargedImage != null)
            {
                // Stores the thumbnail's own tag by stripping the "|enlarged" suffix; OnCreate
                // restores it into _enlargedTag.
                outState.PutString("enlargedTag", _enlargedImage.Tag.ToString().Replace("|enlarged", ""));
            }
        }

        //Dismisses any open fragments
        private void dismissOpenDialog()
        {
            // Dismisses the first of these dialogs that is found and returns, so at most one is
            // closed per call.
            string[] dialogTags = { "dateTag", "timeTag", "dialog_photo" };
            AndroidX.Fragment.App.DialogFragment dialog = null;
            foreach (string dialogTag in dialogTags)
            {
                if (dialogTag == "dateTag")
                {
                    dialog = SupportFragmentManager.FindFragmentByTag(dialogTag) as DatePickerFragment;
                }
                else if (dialogTag == "timeTag")
                {
                    dialog = SupportFragmentManager.FindFragmentByTag(dialogTag) as TimePickerFragment;
                }
                else if (dialogTag == "dialog_photo")
                {
                    dialog = SupportFragmentManager.FindFragmentByTag(dialogTag) as SelectPhotoDialog;
                }
                if (dialog != null) { dialog.Dismiss();  return; }
            }
            return;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            //explicitly recycle image views so that memory is freed up before GC gets to it
            var samplePhotos = FindViewById<LinearLayout>(Resource.Id.samplePhotos);
            for (int i = 0; i < samplePhotos.ChildCount; i++)
            {
                ImageView child = (ImageView)samplePhotos.GetChildAt(i);
                child.SetImageDrawable(null);
            }

            if (_enlargedImage != null)
            {
                _enlargedImage.SetImageDrawable(null);
            }

            // Every thumbnail in every picture field's container is released the same way, row by
            // row.
            foreach (var thumbnailContainerRow in _thumbnailContainerPositions)
            {
                LinearLayout thumbnailContainer = (LinearLayout)_customFieldsLayout.GetChildAt(thumbnailContainerRow.Value);
                for (int i = 0; i < thumbnailContainer.ChildCount; i++)
                {
                    LinearLayout thumbnailRow = (LinearLayout)thumbnailContainer.GetChildAt(i);
                    for (int j = 0; j < thumbnailRow.ChildCount; j++)
                    {
                        ImageView child = (ImageView)thumbnailRow.GetChildAt(j);
                        child.SetImageDrawable(null);
                    }
                }
            }
        }
    }
}
