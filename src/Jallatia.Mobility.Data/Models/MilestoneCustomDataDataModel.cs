/*
 * Maps one row of the MilestoneCustomData table: a hash per customFieldId, tied to
 * milestoneOrSrId, which is read together with the isMilestone flag.
 */
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("MilestoneCustomData")]
    public class MilestoneCustomDataDataModel
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public int espId { get; set; }
        public int customFieldId { get; set; }
        public string hash { get; set; }
        public int milestoneOrSrId { get; set; }
        public bool isMilestone { get; set; }
    }
}
