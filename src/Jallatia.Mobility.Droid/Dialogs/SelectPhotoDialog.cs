/*
 * An alert dialog with three buttons, each calling one IPhotoSelectionEvents method. Positive
 * takes a new photo, negative picks an existing one, and neutral marks the photo as not
 * applicable.
 */
using Android.App;
using Android.OS;
using Jallatia.Mobility.Droid.DeliverablePhotos;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;

namespace Jallatia.Mobility.Droid.Dialogs
{
    public class SelectPhotoDialog : DialogFragment
    {
        private IPhotoSelectionEvents _listener;

        public static SelectPhotoDialog NewInstance(IPhotoSelectionEvents listener)
        {
            return new SelectPhotoDialog { _listener = listener };
        }

        public void setListener(IPhotoSelectionEvents listener)
        {
            _listener = listener;
        }

        /// <summary>
        /// Closing the dialog without pressing a button, for example with Back, calls none of the
        /// listener's methods.
        /// </summary>
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            return new AlertDialog.Builder(Activity)
                .SetTitle("Add a photo")
                .SetPositiveButton("Take a new photo", (s, e) => _listener.OnCaptureNewPhoto())
                .SetNegativeButton("Choose an existing photo", (s, e) => _listener.OnSelectExistingPhoto())
                .SetNeutralButton("Not applicable", (s, e) => _listener.OnPhotoNotApplicable())
                .Create();
        }
    }
}
