/*
 * The three buttons of SelectPhotoDialog call these methods, one method per button.
 */
namespace Jallatia.Mobility.Droid.DeliverablePhotos
{
    /// <summary>The choices of the SelectPhotoDialog.</summary>
    public interface IPhotoSelectionEvents
    {
        void OnCaptureNewPhoto();
        void OnSelectExistingPhoto();
        void OnPhotoNotApplicable();
    }
}
