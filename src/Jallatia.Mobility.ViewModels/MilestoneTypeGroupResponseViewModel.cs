/*
 * Describes a milestone type group by id, name and description, with its custom fields in a list
 * that starts empty.
 */
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class MilestoneTypeGroupResponseViewModel
    {
        public int id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public List<APImilestoneTypeMilestoneCustomField> customFields { get; set; } = new List<APImilestoneTypeMilestoneCustomField>();
    }
}
