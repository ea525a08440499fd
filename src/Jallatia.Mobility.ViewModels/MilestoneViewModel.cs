/*
 * Holds a milestone in flat form. The type, install guide and disposition appear as plain ids and
 * names rather than the nested objects of MilestoneResponseViewModel. Status is a MilestoneStatus
 * enum, with its text kept separately in statusName.
 */
using Jallatia.Mobility.Enums;
using System;
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class MilestoneViewModel
    {
        /// <summary>
        /// Starts forSrIds and samplePhotos empty so a new milestone can be filled without null
        /// checks.
        /// </summary>
        public MilestoneViewModel()
        { 
            forSrIds = new List<int>();
            samplePhotos = new List<APImilestoneTypeSamplePhoto>();
                }
        public int id { get; set; }
        public int milestoneTypeId { get; set; }
        public int milestoneNumber { get; set; }
        public MilestoneStatus status { get; set; }
        public string statusName { get; set; }
        public int dispositionId { get; set; }
        public string dispositionName { get; set; }
        public int srId { get; set; }
        public List<int> forSrIds { get; set; }
        public bool active { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string directions { get; set; }
        public int expectedDuration { get; set; }
        public int installGuideId { get; set; }
        public List<APImilestoneTypeSamplePhoto> samplePhotos { get; set; }
        /// <summary>
        /// inProgress is a nullable DateTime, unlike the DateTimeOffset values used elsewhere, so
        /// it carries no offset of its own and can be null.
        /// </summary>
        public DateTime? inProgress { get; set; }
        public double onSiteMinutes { get; set; }
        public bool submitted { get; set; }
        public string additionalNote { get; set; }
        public string customDataHash { get; set; }
    }
}
