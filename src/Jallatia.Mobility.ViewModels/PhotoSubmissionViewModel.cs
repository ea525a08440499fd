/*
 * Represents one photo submission: an id, a status object, an upload time, the photos and notes
 * attached to it, and a SubmissionNote string.
 */
using Jallatia.Mobility.Enums;
using System;
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class PhotoSubmissionViewModel
    {
        /// <summary>
        /// Pre-creates both lists and the status object so a new submission can be read without
        /// null checks.
        /// </summary>
        public PhotoSubmissionViewModel()
        {
            Photos = new List<DeliverablePhotoViewModel>();
            status = new PhotoSubmissionStatus();
            Notes = new List<DeliverableNotesViewModel>();
        }
        public int id { get; set; }
        public PhotoSubmissionStatus status { get; set; }
        public DateTimeOffset uploadDate { get; set; }
        public List<DeliverablePhotoViewModel> Photos { get; set; }
        public List<DeliverableNotesViewModel> Notes { get; set; }
        public string SubmissionNote { get; set; }
    }
}
