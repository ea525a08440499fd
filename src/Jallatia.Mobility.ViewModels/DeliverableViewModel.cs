/*
 * Models one deliverable: its identity, instructions, type and state, its SRID, the photo
 * submissions made against it, file-type limits such as minFiles, and an err and errorMsg pair for
 * reporting failures.
 */
using Jallatia.Mobility.Enums;
using System;
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class DeliverableViewModel
    {
        /// <summary>
        /// Creates an empty photoSubmissions list so callers can add submissions right away without
        /// a null check.
        /// </summary>
        public DeliverableViewModel()
        {
            photoSubmissions = new List<PhotoSubmissionViewModel>();
        }
        public int deliverableId { get; set; }
        public string Name { get; set; }
        public string Instructions { get; set; }
        public string RejectionReason { get; set; }
        public DeliverableTypes Type { get; set; }
        public DeliverableState State { get; set; }
        public int SRID { get; set; }
        public List<PhotoSubmissionViewModel> photoSubmissions { get; set; }
        public bool err { get; set; }
        public string errorMsg { get; set; }
        public int TaskTypeid { get; set; }
        public int FileTypeId { get; set; }
        public string FileTypeName { get; set; }
        public int minFiles { get; set; }
        public bool Action { get; set; }
        public int DBID { get; set; }
    }
}
