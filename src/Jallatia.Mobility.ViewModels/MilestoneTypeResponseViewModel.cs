/*
 * Describes a milestone type: naming, directions, expectedDuration, an install guide reference,
 * and sample photos and custom fields, whose lists start empty rather than null.
 */
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class MilestoneTypeResponseViewModel
    {
        public int id { get; set; }
        public bool active { get; set; }        
        public string name { get; set; }
        public string description { get; set; }
        public string directions { get; set; }
        /// <summary>
        /// expectedDuration is a plain int; the code fixes no unit for it.
        /// </summary>
        public int expectedDuration { get; set; }
        public MilestoneInstallGuideResponseViewModel milestoneTypeInstallGuide { get; set; }
        public List<APImilestoneTypeSamplePhoto> samplePhotos { get; set; } = new List<APImilestoneTypeSamplePhoto>();
        public List<APImilestoneTypeMilestoneCustomField> customFields { get; set; } = new List<APImilestoneTypeMilestoneCustomField>();
    }
 }
