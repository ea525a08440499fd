/*
 * Maps one row of the ServiceRequest table: the SRID, its raw JSON, update time, list membership
 * flags and a custom data hash.
 */
using System;
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("ServiceRequest")]
    public class ServiceRequestDataModel
    {
        [PrimaryKey, AutoIncrement, Column("Id")]
        public int Id { get; set; }
        public int SRID { get; set; }
        public string json { get; set; }
        public DateTimeOffset Lastupdated { get; set; }
        /// <summary>
        /// Holds SRListType values OR-ed together, so one SR can sit in several lists;
        /// ServiceRequestRepo sets and clears bits in it.
        /// </summary>
        public int srListType { get; set; }
        public string milestoneGroupCustomDataHash { get; set; }
    }
}
