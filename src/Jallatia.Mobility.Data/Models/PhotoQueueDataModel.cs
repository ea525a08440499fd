/*
 * Maps one row of the Photo table, a local queue of captured files. Each row stores the image
 * bytes inline with location, MIME type, note and an Uploaded flag.
 */
using System;
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("Photo")]
    public class PhotoQueueDataModel
    {
        [PrimaryKey, AutoIncrement, Column("Id")]
        public int Id { get; set; }
        
        public int PhotoId { get; set; }

        /// <summary>
        /// Held as a separate column from DeliverableId below, so a photo stores both values.
        /// </summary>
        public int DeliverableDataModelId { get; set; }

        public int DeliverableId { get; set; } 

        public DateTimeOffset Lastupdated { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Name { get; set; }
        public string FileType { get; set; }
        public string Mime { get; set; }
        /// <summary>
        /// Stored as a BLOB in the same row, so loading a row loads the whole image.
        /// </summary>
        public byte[] PhotoData { get; set; }
        public bool Uploaded { get; set; } // Using bit instead to allow filter by not uploaded
        public string Note { get; set; }
    }
}
