/*
 * Maps one row of the MilestoneCustomDataLocal table, which holds a value per customFieldId with a
 * valueChanged flag. Rows are keyed to milestoneOrSrId, which is read together with isMilestone.
 */
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("MilestoneCustomDataLocal")]
    public class MilestoneCustomDataLocalDataModel
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public int customFieldId { get; set; }
        public string value { get; set; }
        public bool valueChanged { get; set; }
        public string component { get; set; }
        public int milestoneOrSrId { get; set; }
        public bool isMilestone { get; set; }
        public int editablePdf { get; set; }
    }
}
