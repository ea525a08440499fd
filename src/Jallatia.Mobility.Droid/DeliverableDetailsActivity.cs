/*
 * Shows one deliverable's notes and photos and lets the user add camera or gallery photos, delete
 * them, write a note and submit the latest submission. OnCreate picks a model source from the
 * intent extras, sizes the image area and adjusts the deliverable's state in SetActivityState,
 * then builds the list in RenderDeliverableData. Photo capture and selection run through
 * SelectPhotoDialog callbacks, permission requests and OnActivityResult, and build up the shared
 * _newPhoto object. Camera output is tracked in the static PhotoStorage fields between launching
 * the camera and receiving its result. Each change to the photos or note is saved at once through
 * the deliverables service, and BtnSubmitOnClick encodes the photos and uploads the whole model.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Locations;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Widget;
using AndroidX.Core.Content;
using Jallatia.Mobility.Droid.Dialogs;
using Jallatia.Mobility.Droid.DeliverablePhotos;
using Jallatia.Mobility.Enums;
using Jallatia.Mobility.Helpers;
using Jallatia.Mobility.Interfaces;
using Jallatia.Mobility.Services;
using Jallatia.Mobility.ViewModels;
using ExifLib;
using Ninject;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Environment = Android.OS.Environment;
using Java.IO;
using Android.Views;
using Debug = System.Diagnostics.Debug;
using Android.Content.PM;
using Android.Views.InputMethods;

namespace Jallatia.Mobility.Droid
{
    [Activity(Name = "jallatia.Mobility.Droid.DeliverableDetails")]
    public class DeliverableDetailsActivity : NavigationActivity, ICallbackListener, IPhotoSelectionEvents, TextView.IOnEditorActionListener, View.IOnClickListener
    {
        /// <summary>
        /// Local database row id from the "DBId" extra; when non-zero it takes priority over every
        /// other way of loading the model.
        /// </summary>
        private int _Id;
        private int _DeliverableId;
        private int _requestId;
        private int _taskTypeId;
        /// <summary>
        /// Display size for photo thumbnails, set in SetActivityState and read when photos are
        /// rendered or added.
        /// </summary>
        private int _imageViewWidth;
        private int _imageViewHeight;
        private DeliverableViewModel _model;
        /// <summary>
        /// Photo being built between launching the camera or picker and handling its result; reset
        /// to null once each result is processed.
        /// </summary>
        private DeliverablePhotoViewModel _newPhoto;
        private IDeliverablesService _deliverablesService;
        private IServiceRequestService _requestService;
        Button _btnSubmit;
        Button _btnAddPhoto;
        TextView _rejectionText;
        LinearLayout _photoList;
        IDeviceSettings Settings;

        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            LayoutInflater.Inflate(Resource.Layout.activity_deliverable_details, ContentLayout);

            DrawerList.SetItemChecked(Position, true);
            // Services are taken from the Ninject container by concrete type and stored behind
            // their interfaces.
            Settings = App.Container.Get<DeviceSettings>(); 
            _deliverablesService = App.Container.Get<DeliverablesService>();
            _requestService = App.Container.Get<ServiceRequestService>();

            _Id = Intent.GetIntExtra("DBId", 0);
            _DeliverableId = Intent.GetIntExtra("deliverableId", 0);
            _taskTypeId = Intent.GetIntExtra("taskTypeId", 0);
            _requestId = Intent.GetIntExtra("requestId", 0);

            // The model is loaded by local row id first, then by deliverable id, and otherwise by
            // task type and service request. With all three extras missing, the last branch runs
            // with zeros.
            if (_Id != 0)
            {
                _model = _deliverablesService.LoadDeliverableByDBID(_Id);
            }
            else if (_DeliverableId != 0)
            {
                _model = _deliverablesService.GetDeliverableFromDb(_DeliverableId);
            }
            else
            {
                _model = _deliverablesService.LoadDeliverableByID(_taskTypeId, _requestId);
            }

            ActionBar.Title = this._model.Name;

            var instructions = FindViewById<TextView>(Resource.Id.instructions);
            instructions.Text = _model.Instructions;

            _rejectionText = FindViewById<TextView>(Resource.Id.text_rejection_reason);
            _photoList = FindViewById<LinearLayout>(Resource.Id.photoList);
            _btnSubmit = FindViewById<Button>(Resource.Id.btn_submit);
            _btnSubmit.Click += BtnSubmitOnClick;
            _btnAddPhoto = FindViewById<Button>(Resource.Id.btn_addPhoto);
            _btnAddPhoto.Click += AddPhotosOnClick;

            // Outside the service request's window no photos may be added or submitted, so both
            // buttons are hidden but keep their space in the layout.
            if (!_requestService.IsServiceRequestInWindow(_model.SRID))
            {
                _btnAddPhoto.Visibility = ViewStates.Invisible;
                _btnSubmit.Visibility = ViewStates.Invisible;
            }

            // Must run before RenderDeliverableData, because it sets the thumbnail size and may
            // add the empty submission that the render step treats as editable.
            this.SetActivityState();

            await this.RenderDeliverableData();

            // Reconnects this activity as the listener of a photo or callback dialog that is
            // already attached under its tag, so that dialog's callbacks reach this instance.
            var frag = SupportFragmentManager.FindFragmentByTag("dialog_photo") as SelectPhotoDialog;
            if (frag != null)
            {
                frag.setListener(this);
            }
            else
            {
                var dialog = SupportFragmentManager.FindFragmentByTag("callback") as CallbackDialog;
                dialog?.setListener(this);
            }
        }

        /// <summary>
        /// Builds the scrolling list in order: for each submission, its notes, then a note editor
        /// if it is editable, then its photos. Only the last submission can be editable, and only
        /// while the deliverable is New, PendingSubmission or Remediating.
        /// </summary>
        private async Task RenderDeliverableData()
        {

            foreach(var submissions in _model.photoSubmissions){

                // Compares each entry with the last one by equality, so only the final submission
                // gets the editor and delete buttons.
                var isLast = submissions == _model.photoSubmissions.Last();
                var isEditableState = _model.State == DeliverableState.New || _model.State == DeliverableState.PendingSubmission || _model.State == DeliverableState.Remediating;
                var isEditable = isLast && isEditableState;

                foreach (DeliverableNotesViewModel note in submissions.Notes)
                {
                    TextView header = LayoutInflater.Inflate(Resource.Layout.note_header_item, null) as TextView;
                    TextView timeStamp = LayoutInflater.Inflate(Resource.Layout.note_header_item, null) as TextView;
                    TextView formattedNote = LayoutInflater.Inflate(Resource.Layout.note_header_item, null) as TextView;
                    View divider = LayoutInflater.Inflate(Resource.Layout.divider, null);

                    header.Text = note.CreatedBy;
                    header.SetTypeface(null, Android.Graphics.TypefaceStyle.Bold);
                    header.Visibility = ViewStates.Visible;
                    _photoList.AddView(header);

                    timeStamp.Text = note.CreatedAt;
                    timeStamp.Visibility = ViewStates.Visible;
                    _photoList.AddView(timeStamp);

                    // Removes the "<deliverable name> -" prefix from stored notes, leaving only
                    // the note text.
                    formattedNote.Text = note.Note.Replace(_model.Name + " -", ""); ;
                    formattedNote.Visibility = ViewStates.Visible;
                    _photoList.AddView(formattedNote);

                    divider.Visibility = ViewStates.Visible;
                    _photoList.AddView(divider);
                }

                var _note = LayoutInflater.Inflate(Resource.Layout.note_item, null) as EditText;
                InputMethodManager input = (InputMethodManager)GetSystemService(Context.InputMethodService);
                input.HideSoftInputFromWindow(_note.WindowToken, 0);

                            
                // The editor is added only for the editable submission, so at most one EditText
                // appears in the list; SetSubmissionsReadOnly and OnEditorAction rely on this.
                if (isEditable)
                {

                    var lastChild = _photoList.ChildCount;
                    _photoList.AddView(_note);
                }

                foreach (DeliverablePhotoViewModel photo in submissions.Photos)
                {
                    Bitmap bitmap = null;
                    try
                    {
                        // A photo with id 0 has not been uploaded and is read from its local file.
                        // Any other id is first downloaded by the service, which returns a local
                        // path.
                        if (photo.photoId == 0 && !string.IsNullOrEmpty(photo.PhotoPath))
                        {
                            var file = new Java.IO.File(photo.PhotoPath);

                            if (file.Exists())
                            {
                                bitmap = BitmapHelpers.LoadAndResizeBitmap(file.Path, _imageViewWidth, _imageViewHeight);
                            }
                        }
                        else if (photo.photoId != 0)
                        {
                            var localPath = await _deliverablesService.DownloadImage(photo);
                            bitmap = BitmapHelpers.LoadAndResizeBitmap(localPath, _imageViewWidth, _imageViewHeight);
                        }

                        if (bitmap != null)
                        {
                            this.AddNewImageView(photo.Name, bitmap, isEditable);
                        }
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one photo to the list with bounded size. The tag stores the photo name, which
        /// RemoveImageFromView uses to find the photo in the model. Editable photos get a delete
        /// button placed right after them.
        /// </summary>
        private void AddNewImageView(string photoName, Bitmap photo, bool isEditable)
        {
            var img = new ImageView(this);
            View deleteView;
            img.SetPadding(0, 15, 0, 15); 
            img.SetAdjustViewBounds(true);
            img.SetScaleType(ImageView.ScaleType.CenterInside);
            img.SetMaxHeight(_imageViewHeight); 
            img.SetMaxWidth(_imageViewWidth);
            img.SetImageBitmap(photo);
            img.Tag = new ImageViewTag { FileName = photoName };

            if (isEditable)
            {
                deleteView = LayoutInflater.Inflate(Resource.Layout.add_photo_button, null);
                var deleteButton = deleteView.FindViewById<Button>(Resource.Id.btn_deletePhoto);
                // The lambda captures both views so a single tap can hide the photo and its own
                // delete button together.
                deleteButton.Click += (s, e) => this.RemoveImageFromView(img, deleteView);

                _photoList.AddView(img);
                _photoList.AddView(deleteView);
            }
            else
            {
                _photoList.AddView(img);
            }
        }

        /// <summary>
        /// Turns the note editor into a non-editable view and clears click listeners on images,
        /// leaving the content visible.
        /// </summary>
        private void SetSubmissionsReadOnly()
        {
            for (int i = 0; i < _photoList.ChildCount; i++)
            {
                View childView = _photoList.GetChildAt(i);

                if( childView is EditText)
                {
                    EditText note = childView as EditText;
                    note.Enabled = false;
                    note.Focusable = false;
                    note.SetOnEditorActionListener(null);
                }
                else if (childView is ImageView)
                {
                    ImageView btn = childView as ImageView;
                    btn.SetOnClickListener(null);
                }
            }
        }

        /// <summary>
        /// Image width is 90% of the display and height follows a 1.78 ratio. On a 1080-pixel-wide
        /// display this gives 972 × 546.
        /// </summary>
        private void SetActivityState()
        {
            var display = WindowManager.DefaultDisplay;
            var size = new Point();
            display.GetSize(size);
            var width = size.X;
            _imageViewWidth = (int)(width * 0.9);
            _imageViewHeight = (int)(_imageViewWidth / 1.78);

            // If the service allows new photos, an empty submission is created when there is none
            // yet, so later code can always call Last() on the list.
            if (_deliverablesService.CanAddNewPhoto(_model))
            {
                _btnAddPhoto.Enabled = true;
                _btnSubmit.Enabled = true;

                if (!_model.photoSubmissions.Any())
                {
                    _model.photoSubmissions.Add(new PhotoSubmissionViewModel());
                }
            }
            else
            {
                _btnAddPhoto.Visibility = ViewStates.Invisible;
                _btnSubmit.Visibility = ViewStates.Invisible;
            }

            // A rejected deliverable gets a fresh submission and moves to Remediating, and that is
            // saved. On the next open the state is no longer Rejected, so no second empty
            // submission is added.
            if (_model.State == DeliverableState.Rejected)
            {
                _model.photoSubmissions.Add(new PhotoSubmissionViewModel());
                _model.State = DeliverableState.Remediating;
                _deliverablesService.UpdateDeliverable(_model);
            }

            if (_model.State == DeliverableState.Remediating)
            {
                // Shows the most recent status description as the rejection reason. Last with a
                // predicate throws if no submission has a non-empty status description.
                var rejectionReason = _model.photoSubmissions.Last(x => x.status != null && !string.IsNullOrEmpty(x.status.extDesc)).status.extDesc;
                _rejectionText.Text = rejectionReason;
                _rejectionText.Visibility = ViewStates.Visible;
            }
            else if (_model.State == DeliverableState.PendingSubmission || _model.State == DeliverableState.Submitted)
            {
                _rejectionText.Text = _model.RejectionReason;
                _rejectionText.Visibility = ViewStates.Visible;
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// Fills in the new photo's coordinates from the last known location of the best enabled
        /// provider for coarse accuracy and medium power. Missing permission, no provider or no
        /// cached fix all give 0,0.
        /// </summary>
        private void GetCapturedPhotoLocation()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M && CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) != Permission.Granted)
            {
                _newPhoto.Latitude = 0;
                _newPhoto.Longitude = 0;
                return;
            }

            var locationManager = GetSystemService(Context.LocationService) as LocationManager;
            var criteria = new Criteria { Accuracy = Accuracy.Coarse, PowerRequirement = Power.Medium };
            string provider = locationManager.GetBestProvider(criteria, true);
            var location = provider == null ? null : locationManager.GetLastKnownLocation(provider);

            if (location != null)
            {
                _newPhoto.Latitude = location.Latitude;
                _newPhoto.Longitude = location.Longitude;
            }

            else
            {
                _newPhoto.Latitude = 0;
                _newPhoto.Longitude = 0;
            }
        }

        /// <summary>
        /// Handles the results for request code 100 (camera) and 200 (gallery picker). On a camera
        /// result _newPhoto may still be null, since only the picker path creates it beforehand.
        /// </summary>
        protected async override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if(_newPhoto == null)
            {
                _newPhoto = new DeliverablePhotoViewModel();
            }

            switch (requestCode)
            {
                // Camera result: the image was written to the file that OnCaptureNewPhoto stored
                // in PhotoStorage. Coordinates come from the device's current location because the
                // file has no media-store metadata to query.
                case 100:
                    if (resultCode == Result.Ok)
                    {
                        try
                        {
                            _newPhoto.PhotoPath = PhotoStorage._file.AbsolutePath;
                            _newPhoto.Name = PhotoStorage.fileName;
                            _newPhoto.TimeStamp = DateTimeOffset.Now;
                            _newPhoto.FileType = ".jpg";
                            _newPhoto.Mime = "image/jpeg";
                            GetCapturedPhotoLocation();
                            SaveCapturedImage(PhotoStorage.fileName, PhotoStorage._file.AbsolutePath);
                            _model.photoSubmissions.Last().Photos.Add(_newPhoto);
                            _deliverablesService.UpdateDeliverable(_model);
                        }
                        catch (Exception e)
                        {
                            var text = Toast.MakeText(this, "Unable to add additional Images" + e.Message, ToastLength.Long);
                            text.Show();
                        }
                    }

                    // The photo limit check and the PhotoStorage reset run for cancelled captures
                    // too, so a later capture never reuses a stale file.
                    checkNumberofPhotos();
                    _newPhoto = null;
                    PhotoStorage._dir = null;
                    PhotoStorage._file = null;
                    PhotoStorage.bitmap = null;
                    break;

                // Picker result: the capture date and location are read from the content provider
                // before the image is copied into app-private storage.
                case 200:
                    if (resultCode == Result.Ok)
                    {
                        try
                        {
                            var uri = data.Data;
                           
                            _newPhoto.FileType = ".jpg";
                            _newPhoto.Mime = "image/jpeg";

                            GetExistingCaptureDate(uri);
                            GetImageLocation(uri);

                            await SaveSelectedImage(uri);
                            // The photo is attached to the last submission and saved only after
                            // SaveSelectedImage has set its name and path.
                            _model.photoSubmissions.Last().Photos.Add(_newPhoto);
                            _deliverablesService.UpdateDeliverable(_model);
                        }
                        catch (Exception e)
                        {
                            var text = Toast.MakeText(this, "Unable to add additional Images." + e.Message, ToastLength.Long);
                            text.Show();
                        }
                    }
                    checkNumberofPhotos();
                    _newPhoto = null;
                    break;
            }
        }

        /// <summary>
        /// Loads the captured file scaled to the display width and at most 768 high, then adds a
        /// thumbnail with a delete button to the list. The static bitmap is released right after it
        /// is handed to the view.
        /// </summary>
        private void SaveCapturedImage(string filename, string filepath)
        {
            var display = WindowManager.DefaultDisplay;
            var size = new Point();
            display.GetSize(size);
            PhotoStorage.bitmap = BitmapHelpers.LoadAndResizeBitmap(PhotoStorage._file.Path, size.X, 768);

            if (PhotoStorage.bitmap != null)
            {
                var img = new ImageView(this);
                img.SetPadding(0, 15, 0, 15);
                img.SetAdjustViewBounds(true);
                img.SetScaleType(ImageView.ScaleType.CenterInside);
                img.SetMaxHeight(_imageViewHeight);
                img.SetMaxWidth(_imageViewWidth);
                img.SetImageBitmap(PhotoStorage.bitmap);
                img.Tag = new ImageViewTag { FileName = _newPhoto.Name };

                var deleteView = LayoutInflater.Inflate(Resource.Layout.add_photo_button, null);
                var deleteButton = deleteView.FindViewById<Button>(Resource.Id.btn_deletePhoto);
                deleteButton.Click += (s, e) => this.RemoveImageFromView(img, deleteView);

                _photoList.AddView(img);
                _photoList.AddView(deleteView);
                _photoList.Invalidate();
                PhotoStorage.bitmap = null;
            }

            System.GC.Collect();
        }

        /// <summary>
        /// Copies a picked image into the app's private files as a new GUID-named JPEG at quality
        /// 85, and points the photo's path at that copy.
        /// </summary>
        private async Task SaveSelectedImage(Android.Net.Uri image)
        {
            //create unique filename
            _newPhoto.Name = System.Guid.NewGuid().ToString() + ".jpg";

            // The first decode reads only the dimensions into OutWidth and OutHeight, without
            // allocating pixels.
            BitmapFactory.Options options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true
            };
            AssetFileDescriptor fileDescriptor = ContentResolver.OpenAssetFileDescriptor(image, "r");
            await BitmapFactory.DecodeFileDescriptorAsync(fileDescriptor.FileDescriptor, null, options);

            int height = options.OutHeight;
            int width = options.OutWidth;
            int sample = 1;

            // Halves both sides once, then doubles the sample while both still exceed 768 × 1024.
            // A 4000 × 3000 image gives 2000 × 1500: sample 1 still exceeds both limits, so sample
            // 2 is used, and the decode yields 2000 × 1500.
            if (height > 768 || width > 1024)
            {
                width = width / 2;
                height = height / 2;

                while (((height / sample) > 768) && ((width / sample) > 1024))
                { sample = sample * 2; }
            }

            options.InJustDecodeBounds = false;
            options.InSampleSize = sample;
            var bitmap = await BitmapFactory.DecodeFileDescriptorAsync(fileDescriptor.FileDescriptor, null, options);
            // The descriptor is closed only after the second decode, because both decodes read
            // from it.
            fileDescriptor.Close();

            using (var fileStream = OpenFileOutput(_newPhoto.Name, FileCreationMode.Private))
            {
                await bitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, 85, fileStream);
                await fileStream.FlushAsync();
                fileStream.Close();
            }

            this.AddNewImageView(_newPhoto.Name, bitmap, true);
            // OpenFileOutput writes into FilesDir, so this path points at the file just written.
            _newPhoto.PhotoPath = string.Format("{0}{1}{2}", Application.FilesDir.Path, Java.IO.File.Separator, _newPhoto.Name);
        }

        private void AddPhotosOnClick(object sender, EventArgs eventArgs)
        {
            var photoDialog = SelectPhotoDialog.NewInstance(this);
            photoDialog.Show(SupportFragmentManager, "dialog_photo");
        }

        /// <summary>
        /// Launches the camera with a FileProvider URI for a new GUID-named file in the app's
        /// external Pictures folder. If camera or storage read permission is missing, it requests
        /// them with code 1 and returns; OnRequestPermissionsResult calls this method again.
        /// </summary>
        public void OnCaptureNewPhoto()
        {
            Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);

            if (intent.ResolveActivity(PackageManager) != null)
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
                {
                    if (CheckSelfPermission(Android.Manifest.Permission.Camera) != Permission.Granted ||
                        CheckSelfPermission(Android.Manifest.Permission.ReadExternalStorage) != Permission.Granted)
                    {
                        RequestPermissions(new[] { Android.Manifest.Permission.Camera, Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage }, 1);
                        return;
                    }
                }

                CreateImageFile();

                if (PhotoStorage._dir != null)
                {
                    var name = Guid.NewGuid().ToString() + ".jpg";
                    PhotoStorage._file = new Java.IO.File(PhotoStorage._dir, name);
                    PhotoStorage.fileName = name;

                    // The authority must match the provider declared for this package, or
                    // GetUriForFile throws.
                    Android.Net.Uri providerFile = FileProvider.GetUriForFile(this, Application.Context.PackageName + ".fileprovider", PhotoStorage._file);
                    intent.PutExtra(MediaStore.ExtraOutput, providerFile);
                    StartActivityForResult(intent, 100);
                }
            }
            else
            {
                Android.Widget.Toast.MakeText(this, "No camera is available on this device.", ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Ensures the app-specific external Pictures directory exists and stores it in
        /// PhotoStorage for OnCaptureNewPhoto.
        /// </summary>
        private void CreateImageFile()
        {
            PhotoStorage._dir = GetExternalFilesDir(Environment.DirectoryPictures);

            if (!PhotoStorage._dir.Exists())
            {
                PhotoStorage._dir.Mkdirs();
            }
        }

        /// <summary>
        /// Opens a chooser for any image type with request code 200 after making sure storage read
        /// permission is granted. It requests permission with code 2 and returns if that is still
        /// needed.
        /// </summary>
        public void OnSelectExistingPhoto()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M && CheckSelfPermission(Android.Manifest.Permission.ReadExternalStorage) != Permission.Granted)
            {
                RequestPermissions(new[] { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage }, 2);
                return;
            }

            // Created here so OnActivityResult has an object to fill with the picked image's
            // metadata.
            _newPhoto = new DeliverablePhotoViewModel();
            Intent intent = new Intent(Android.Content.Intent.ActionGetContent);
            intent.SetType("image/*");
            intent.SetAction(Android.Content.Intent.ActionGetContent);
            StartActivityForResult(Android.Content.Intent.CreateChooser(intent, "Select Picture"), 200);
        }

        /// <summary>
        /// Reads latitude and longitude from the media store for the picked URI. If the provider
        /// has no row or lacks these columns, both are set to 0.
        /// </summary>
        private void GetImageLocation(Android.Net.Uri uri)
        {
            string[] filePathColumn = { MediaStore.Images.ImageColumns.Latitude, MediaStore.Images.ImageColumns.Longitude };

            using (var cursor = this.ContentResolver.Query(uri, filePathColumn, null, null, null))
            {
                if (cursor.MoveToFirst())
                {
                    var latitudeColumn = cursor.GetColumnIndex(MediaStore.Images.ImageColumns.Latitude);
                    var longitudeColumn = cursor.GetColumnIndex(MediaStore.Images.ImageColumns.Longitude);

                    if (latitudeColumn == -1 || longitudeColumn == -1)
                    {
                        _newPhoto.Latitude = 0;
                        _newPhoto.Longitude = 0;
                    }
                    else
                    {
                        _newPhoto.Latitude = cursor.GetDouble(latitudeColumn);
                        _newPhoto.Longitude = cursor.GetDouble(longitudeColumn);
                    }
                }
                else
                {
                    _newPhoto.Latitude = 0;
                    _newPhoto.Longitude = 0;
                }

                cursor.Close();
            }
        }

        /// <summary>
        /// Sets the photo timestamp from the media store's date taken, which is milliseconds since
        /// the Unix epoch. A missing column, missing row or value of 0 or less falls back to the
        /// current time.
        /// </summary>
        private void GetExistingCaptureDate(Android.Net.Uri uri)
        {
            string[] filePathColumn = { MediaStore.Images.ImageColumns.DateTaken };
            using (var cursor = ContentResolver.Query(uri, filePathColumn, null, null, null))
            {
                if (cursor.MoveToFirst())
                {
                    var dateTakenColumn = cursor.GetColumnIndex(MediaStore.Images.ImageColumns.DateTaken);

                    if (dateTakenColumn == -1)
                    {
                        _newPhoto.TimeStamp = DateTimeOffset.Now;
                    }
                    else
                    {
                        var dateTaken = cursor.GetLong(dateTakenColumn);

                        if (dateTaken > 0)
                        {
                            var epochDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToUniversalTime();
                            // For example, 86400000 milliseconds becomes 1970-01-02 00:00 UTC.
                            _newPhoto.TimeStamp = new DateTimeOffset(epochDate.AddMilliseconds(dateTaken));
                        }
                        else
                        {
                            _newPhoto.TimeStamp = DateTimeOffset.Now;
                        }
                    }
                }
                else
                {
                    _newPhoto.TimeStamp = DateTimeOffset.Now;
                }

                cursor.Close();
            }
        }

        public void OnPhotoNotApplicable() { }

        /// <summary>
        /// Validates and uploads the last submission. Additional-task deliverables need both a note
        /// and a photo; any other deliverable needs at least one of them.
        /// </summary>
        private async void BtnSubmitOnClick(object sender, EventArgs eventArgs)
        {
            var _btnSubmit = FindViewById<Button>(Resource.Id.btn_submit);
            _btnSubmit.Enabled = false;
            var progress = new ProgressDialog(this);
            progress.SetTitle("Please Wait");
            progress.SetMessage("Saving Deliverable");
            progress.SetCancelable(true);
            progress.SetProgressStyle(ProgressDialogStyle.Spinner);
            progress.Show();

            // Reads the note from the editor inflated for the editable submission, found by its
            // resource id.
            var _note = FindViewById<TextView>(Resource.Id.noteText);

            if (!_requestService.IsServiceRequestInWindow(_model.SRID))
            {
                var text = Toast.MakeText(this, "The submission period for this deliverable has ended, additional photos cannot be updated.", ToastLength.Long);
                text.Show();
                progress.Hide();
                return;
            }

            var submission = _model.photoSubmissions.Last();

            if (_model.TaskTypeid == Settings.additionalTaskTypeId)
            {
                if (string.IsNullOrEmpty(_note.Text))
                {
                    var text = Toast.MakeText(this, "Note is required for additional Deliverables", ToastLength.Long);
                    text.Show();
                    progress.Hide();
                    _btnSubmit.Enabled = true;
                    return;
                }

                if (submission.Photos.Count <= 0)
                {
                    var text = Toast.MakeText(this, "Photo is required for additional Deliverables", ToastLength.Long);
                    text.Show();
                    progress.Hide();
                    _btnSubmit.Enabled = true;
                    return;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(_note.Text) && submission.Photos.Count <= 0)
                {
                    var text = Toast.MakeText(this, "A note or photo is required", ToastLength.Long);
                    text.Show();
                    progress.Hide();
                    _btnSubmit.Enabled = true;
                    return;
                }
            }

            // With no photos, a placeholder photo carrying only the note is added, so a note-only
            // submission still sends something to the service.
            if (submission.Photos.Count <= 0)
            {
                DeliverablePhotoViewModel ph = new DeliverablePhotoViewModel();
                ph.Note = _note.Text;
                ph.DeliverableId = _model.deliverableId;
                submission.Photos.Add(ph);
            }

            foreach (DeliverablePhotoViewModel photo in submission.Photos)
            {
                // Photos without a local path are not re-encoded; photos marked not applicable are
                // skipped entirely. Any other photo is scaled to 1024 × 768, added to the device
                // gallery and stored as full-quality JPEG bytes.
                if (photo.PhotoPath != null)
                {
                    if (photo.Status == PhotoStatus.NotApplicable)
                    {
                        continue;
                    }

                    var myBitmap = BitmapHelpers.LoadAndResizeBitmap(photo.PhotoPath, 1024, 768);
                    var wrapper = new ContextWrapper(this.ApplicationContext);
                    Android.Provider.MediaStore.Images.Media.InsertImage(wrapper.ContentResolver, myBitmap, photo.Name, photo.Name);

                    using (var stream = new MemoryStream())
                    {
                        await myBitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, 100, stream);
                        photo.Photo = stream.ToArray();
                    }
                }

                // Every photo in the submission gets the same note and deliverable id before
                // saving.
                photo.Note = _note.Text;
                photo.DeliverableId = _model.deliverableId;
            }
            
            // The service returns the model with err and errorMsg set. The state becomes Submitted
            // only on success and is saved locally either way.
            _model = await _deliverablesService.SaveDeliverable(_model);
            if (!_model.err) _model.State = DeliverableState.Submitted;
            _deliverablesService.UpdateDeliverable(_model);
            _btnAddPhoto.Enabled = false;
            _btnSubmit.Enabled = false;

            // On failure both buttons are re-enabled so the user can retry. On success the
            // activity closes.
            if (_model.err)
            {
                progress.Hide();
                var text = Toast.MakeText(this, _model.errorMsg, ToastLength.Long);
                text.Show();
                _btnSubmit.Enabled = true;
                _btnAddPhoto.Enabled = true;
            }
            else
            {
                progress.Hide();
                var text = Toast.MakeText(this, "Deliverable uploaded successfully.", ToastLength.Long);
                text.Show();
                this.Finish();
            }

            _btnSubmit.Enabled = true;
            progress.Hide();

        }

        /// <summary>
        /// The callback action appears only while the service request is within its window; the
        /// time breakdown action appears only if the request is also in progress.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (this._requestService.IsServiceRequestInWindow(_requestId))
            {
                menu.Add(0, 1000, 0, "Request Callback").SetIcon(Resource.Drawable.ic_call_black_24dp).SetShowAsAction(ShowAsAction.Always);

                if (this._requestService.ServiceRequestStatus(_requestId) == SRStatus.InProgress)
                {
                    menu.Add(0, 1001, 0, "Time Breakdown").SetIcon(Resource.Drawable.ic_timer_black_24dp).SetShowAsAction(ShowAsAction.Always);
                }           
            }

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Item 1000 opens the callback dialog under the "callback" tag that OnCreate looks up;
        /// item 1001 opens the time breakdown for this request.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == 1000)
            {
                var callBack = CallbackDialog.NewInstance(this, null);
                callBack.Show(SupportFragmentManager, "callback");
                return true;
            }
            if (item.ItemId == 1001)
            {
                var intent = new Intent(this, typeof(TimeBreakdownActivity));
                intent.PutExtra("requestId", _requestId);
                StartActivity(intent);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Called by CallbackDialog. It attaches this request's id and reports the service result
        /// in a toast, using a default message when the error message is null.
        /// </summary>
        public async void OnRequestCallback(CallbackViewModel model)
        {
            model.srId = _requestId;
            var result = await this._requestService.RequestCallback(model);

            if (result.Error)
            {
                var text = Toast.MakeText(this, result.ErrorMessage ?? "Could not submit callback request, please try again later.", ToastLength.Long);
                text.Show();
            }
            else
            {
                var text = Toast.MakeText(this, "Your callback request has been submitted successfully.", ToastLength.Long);
                text.Show();
            }
        }

        /// <summary>
        /// The Done action on the note editor stores the text as the last submission's note and
        /// saves the model; other actions are left to the default handling.
        /// </summary>
        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            if (actionId == ImeAction.Done)
            {
                var submission = _model.photoSubmissions.Last();
                submission.SubmissionNote = v.Text;
                _deliverablesService.UpdateDeliverable(_model);
                return true;
            }

            return false;
        }

        /// <summary>
        /// After confirmation, deletes every photo in the last submission whose name matches the
        /// view's tag. The image and its delete button are hidden and disposed, but they stay in
        /// the layout as Gone views.
        /// </summary>
        public void RemoveImageFromView(View v, View buttonView)
        {
            if (!(v.Tag is ImageViewTag tag))
                return;

            var dialog = new AlertDialog.Builder(this).SetMessage("Are you sure you want to delete this photo?")
                .SetNegativeButton(Android.Resource.String.Cancel, (sender, args) => { })
                .SetPositiveButton("Delete", (sender, args) =>
                {
                    var submission = _model.photoSubmissions.Last();
                    submission.Photos.RemoveAll(x => x.Name == tag.FileName);
                    _deliverablesService.UpdateDeliverable(_model);

                    if (v is ImageView img)
                    {
                        img.Visibility = ViewStates.Gone;
                        img.SetOnClickListener(null);

                        if(img.Drawable != null)
                            img.Drawable.Dispose();

                        img.SetImageBitmap(null);
                        img.Dispose();
                        img = null;                    }

                    if (buttonView != null)
                    {
                        buttonView.Visibility = ViewStates.Gone;
                        buttonView.Dispose();
                        buttonView = null;
                    }
                });
            dialog.Show();
        }

        /// <summary>
        /// When the last submission holds 50 or more photos, the add button is hidden; nothing in
        /// this method shows it again.
        /// </summary>
        public void checkNumberofPhotos()
        {
            if(_model.photoSubmissions.Last().Photos.Count >= 50)
            {
                _btnAddPhoto.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Code 1 comes from the camera request and needs the first two results (camera and storage
        /// read) granted; the third result, for write, is not checked. Code 2 comes from the picker
        /// request and needs only the first result.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            switch (requestCode)
            {
                case 1:
                    if (grantResults.Length > 1 && grantResults[0] == Permission.Granted && grantResults[1] == Permission.Granted)
                    {
                        OnCaptureNewPhoto();
                    }
                    else
                    {
                        Toast.MakeText(this, "Cannot take new photo - permission was denied", ToastLength.Long).Show();
                    }
                    break;

                case 2:
                    if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                    {
                        OnSelectExistingPhoto();
                    }
                    else
                    {
                        Toast.MakeText(this, "Cannot choose existing photo - permission was denied", ToastLength.Long).Show();
                    }
                    break;
            }
        }

        public void OnClick(View v)
        {
        }
    }
}
