namespace Jallatia.Mobility.Droid.DeliverablePhotos
{
    /// <summary>Kept in a photo's ImageView.Tag: the photo's file name.</summary>
    public class ImageViewTag : Java.Lang.Object
    {
        public string FileName { get; set; }
    }
}
