/*
 * Maps one row of the SQLite Deliverables table. Each row has its own auto-increment local Id, a
 * DeliverableId and the SRID of the service request it belongs to. It also holds a raw JSON
 * payload and file rules such as file type and minimum file count.
 */
using System;
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("Deliverables")]
    public class DeliverableDataModel
    {
        [PrimaryKey, AutoIncrement, Column("Id")]
        public int Id { get; set; }
        public int DeliverableId { get; set; }
        public int SRID { get; set; }
        public string jsonData { get; set; }
        public DateTimeOffset Lastupdated { get; set; }
        /// <summary>
        /// Stored as the action column; ServiceRequestRepo.DeleteBySRIdNotInList only removes rows
        /// where this is false (0).
        /// </summary>
        public bool Action { get; set; }
        public string directions { get; set; }
        public int TaskTypeid { get; set; }
        public int FileTypeId { get; set; }
        public string FileTypeName { get; set; }
        public int minFiles { get; set; }
        public bool required { get; set; }
        public string Name { get; set; }
    }
}
