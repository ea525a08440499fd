/*
 * Pairs a status id with custom data entries; the list initialiser keeps customData non-null from
 * construction.
 */
using System.Collections.Generic;

namespace Jallatia.Mobility.ViewModels
{
    public class MilestonePatchViewModel
    {
        public int status { get; set; }
        public List<APImilestoneCustomData> customData { get; set; } = new List<APImilestoneCustomData>();
    }
}
