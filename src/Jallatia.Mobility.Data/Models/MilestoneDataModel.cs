/*
 * Maps one row of the Milestones table, holding its type, number, status and disposition, the
 * owning srId, on-site minutes and a submitted flag.
 */
using System;
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("Milestones")]
    public class MilestoneDataModel
    {
        /// <summary>
        /// This key has no AutoIncrement, so the caller must set id before inserting; a second
        /// insert with the same id fails on the primary key.
        /// </summary>
        [PrimaryKey]
        public int id { get; set; }
        public int milestoneTypeId { get; set; }
        public int milestoneNumber { get; set; }
        public int statusId { get; set; }
        public string statusName { get; set; }
        public int dispositionId { get; set; }
        public string dispositionName { get; set; }
        public int srId { get; set; }
        public string forSrIds { get; set; }
        /// <summary>
        /// Nullable, so a milestone with no recorded value stores NULL rather than a default date.
        /// </summary>
        public DateTime? inProgress { get; set; }
        public double onSiteMinutes { get; set; }
        public bool submitted { get; set; }
        public string additionalNote { get; set; }
        public string customDataHash { get; set; }
    }
}
