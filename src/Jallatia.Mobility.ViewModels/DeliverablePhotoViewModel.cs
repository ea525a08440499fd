/*
 * Describes one deliverable photo: identifiers, a path and optional raw bytes, a note,
 * coordinates, a timestamp, file naming data and a PhotoStatus.
 */
using Jallatia.Mobility.Enums;
using System;

namespace Jallatia.Mobility.ViewModels
{
    public class DeliverablePhotoViewModel
    {
        /// <summary>
        /// Starts every new instance at PhotoStatus.NotCaptured, so a photo created before any
        /// capture step reads as not captured rather than relying on the enum's zero value.
        /// </summary>
        public DeliverablePhotoViewModel()
        {
            Status = PhotoStatus.NotCaptured;
        }
        public int Id { get; set; }
        public int photoId { get; set; }
        public int DeliverableId { get; set; }
        public string PhotoPath { get; set; }
        public string Note { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTimeOffset TimeStamp { get; set; }
        public PhotoStatus Status { get; set; }
        public string Name { get; set; }
        public string FileType { get; set; }
        //Media Type 
        public string Mime { get; set; }
        public byte[] Photo { get; set; }
    }
}
