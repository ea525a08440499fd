/*
 * Defines the milestone shapes exchanged with an API and kept locally. Milestone type groups list
 * custom fields, and each of those wraps a field definition with its fieldType. Custom data
 * entries tie a field to a value and a hash. Photos and fillable documents come in paired Api and
 * Local forms. Three update classes send status only, custom data only, or both, and each of their
 * entries names its field only by id. Constructors start each list, and the nested
 * milestoneCustomField, as empty objects.
 */
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    /// <summary>
    /// Links one custom field to a milestone type with a rank and flags for active, feVisible and
    /// required.
    /// </summary>
    public class APImilestoneTypeMilestoneCustomField
    {
        public int id { get; set; }
        public APImilestoneCustomField milestoneCustomField { get; set; }
        public int rank { get; set; }
        public bool active { get; set; }
        public bool feVisible { get; set; }
        public bool required { get; set; }
    }

    public class APImilestoneCustomField
    {
        public int id { get; set; }
        public APIfieldType fieldType { get; set; }
        public bool active { get; set; }
        public string fieldName { get; set; }
    }

    public class APIfieldType
    {
        public string mask { get; set; }
        public int id { get; set; }
        public string description { get; set; }
        /// <summary>
        /// milestoneCustomField here is a bool, not the object of the same name used elsewhere in
        /// this file.
        /// </summary>
        public bool milestoneCustomField { get; set; }
    }

    public class APImilestoneStatus
    {
        public int id { get; set; }
        public string name { get; set; }
    }

    public class APImilestoneDisposition
    {
        public int id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// Holds a set of custom data entries with one hash string for the group as a whole.
    /// </summary>
    public class APImilestoneCustomDataGroup
    {
        public APImilestoneCustomDataGroup()
        {
            customData = new List<APImilestoneCustomData>();
        }
        public List<APImilestoneCustomData> customData { get; set; }
        public string hash { get; set; }
    }

    public class APImilestoneCustomData
    {
        /// <summary>
        /// Pre-creates milestoneCustomField so that reading its id or fieldName on a new entry does
        /// not throw a NullReferenceException.
        /// </summary>
        public APImilestoneCustomData()
        {
            milestoneCustomField = new APImilestoneCustomField();
        }
        public int id { get; set; }
        public APImilestoneCustomField milestoneCustomField { get; set; }
        public string value { get; set; }
        public string hash { get; set; }
    }

    public class APImilestoneTypeGroup
    {
        public APImilestoneTypeGroup()
        {
            customFields = new List<APImilestoneTypeMilestoneCustomField>();
        }
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public List<APImilestoneTypeMilestoneCustomField> customFields { get; set; }
    }

    public class APImilestoneTypeSamplePhoto
    {
        /// <summary>
        /// The sample photo reuses DeliverableFile from the deliverables response for its file
        /// data.
        /// </summary>
        public DeliverableFile file { get; set; }
        public bool active { get; set; }
        public int rank { get; set; }
    }

    /// <summary>
    /// Local form of a milestone photo: guid and fileName stand where the Api form has id and src,
    /// and exif is a string rather than an object.
    /// </summary>
    public class MilestonePhotoLocal
    {
        public string guid { get; set; }
        public string fileName { get; set; }
        public string mimeType { get; set; }
        public string name { get; set; }
        public string exif { get; set; }
        public bool? active { get; set; }
        public bool? customerVisible { get; set; }
        public string description { get; set; }
    }

    public class MilestonePhotoWithDescriptionLocal
    {
        public MilestonePhotoWithDescriptionLocal()
        {
            images = new List<MilestonePhotoLocal>();
        }
        public List<MilestonePhotoLocal> images { get; set; }
        public string description { get; set; }
    }

    public class MilestonePhotoApi
    {
        public string id { get; set; }
        public string src { get; set; }
        public string name { get; set; }
        /// <summary>
        /// exif is typed object, so any shape assigned to it is kept without a fixed type; the
        /// Local form stores it as a string instead.
        /// </summary>
        public object exif { get; set; }
        public string type { get; set; }
        public bool? active { get; set; }
        public bool? customerVisible { get; set; }
        public string description { get; set; }
    }

    public class MilestonePhotoWithDescriptionApi
    {
        public MilestonePhotoWithDescriptionApi()
        {
            images = new List<MilestonePhotoApi>();
        }
        public List<MilestonePhotoApi> images { get; set; }
        public string description { get; set; }
    }

    /// <summary>
    /// Update body carrying a status id alone, with no custom data.
    /// </summary>
    public class MilestoneUpdateStatusOnly
    {
        public int status { get; set; }
    }

    public class MilestoneUpdateCustomDataOnly
    {
        public MilestoneUpdateCustomDataOnly()
        {
            customData = new List<CustomDataEntry>();
        }
        public List<CustomDataEntry> customData { get; set; }
    }

    /// <summary>
    /// Carries status and customData together; the list starts empty, so a caller that sets only
    /// status still has a non-null customData.
    /// </summary>
    public class MilestoneUpdateStatusAndCustomData
    {
        public MilestoneUpdateStatusAndCustomData()
        {
            customData = new List<CustomDataEntry>();
        }
        public int status { get; set; }
        public List<CustomDataEntry> customData { get; set; }
    }

    /// <summary>
    /// Names its field only through MilestoneCustomFieldUpdate, which holds nothing but an id,
    /// unlike the full APImilestoneCustomField used when reading.
    /// </summary>
    public class CustomDataEntry
    {
        public MilestoneCustomFieldUpdate milestoneCustomField { get; set; }
        public string value { get; set; }
    }

    public class MilestoneCustomFieldUpdate
    {
        public int id { get; set; }
    }

    public class FillableDocumentApi
    {
        public string id { get; set; }
        public string src { get; set; }
        public string name { get; set; }
        public bool? active { get; set; }
        public bool? customerVisible { get; set; }
        public string type { get; set; }
    }

    public class FillableDocumentLocal
    {
        public string guid { get; set; }
        public string fileName { get; set; }
        public string mimeType { get; set; }
        /// <summary>
        /// lastSaved is a long; the code fixes no unit or epoch for it.
        /// </summary>
        public long lastSaved { get; set; }
        public string name { get; set; }
        public bool? active { get; set; }
        public bool? customerVisible { get; set; }
    }
}
