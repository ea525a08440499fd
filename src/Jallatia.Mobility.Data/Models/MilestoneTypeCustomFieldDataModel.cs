/*
 * Maps one row of the MilestoneTypeCustomFields table. Each row describes a custom field's name,
 * type, mask, rank and its active, visible and required flags, as attached to a milestone type or
 * group.
 */
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("MilestoneTypeCustomFields")]
    public class MilestoneTypeCustomFieldDataModel
    {
        [PrimaryKey, AutoIncrement]
        public int id { get; set; }
        public int espId { get; set; }
        public int rank { get; set; }
        public bool active { get; set; }
        public bool feVisible { get; set; }
        public bool required { get; set; }
        public int customFieldId { get; set; }
        public bool customFieldActive { get; set; }
        public string fieldName { get; set; }
        public string fieldTypeDescription { get; set; }
        public string fieldTypeMask { get; set; }
        /// <summary>
        /// Read together with isMilestone below, since the same column holds either a milestone
        /// type id or a group id.
        /// </summary>
        public int milestoneTypeOrGroupId { get; set; }
        public bool isMilestone { get; set; }
    }
}
