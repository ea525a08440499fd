/*
 * Maps one row of the MilestoneInstallGuides table, keyed by a caller-supplied id, with a
 * last-updated string and a nullable last-opened time.
 */
using System;
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("MilestoneInstallGuides")]
    public class MilestoneInstallGuideDataModel
    {
        [PrimaryKey]
        public int id { get; set; }
        public string lastUpdatedOn { get; set; }
        public DateTime? lastOpenedOn { get; set; }
    }
}
