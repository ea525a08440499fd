/*
 * Maps one row of the MilestoneTypes table: name, directions, expected duration, sample photos and
 * the id of its install guide.
 */
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("MilestoneTypes")]
    public class MilestoneTypeDataModel
    {
        /// <summary>
        /// No AutoIncrement, so id must be supplied by the caller.
        /// </summary>
        [PrimaryKey]
        public int id { get; set; }
        public bool active { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string directions { get; set; }
        public int expectedDuration { get; set; }
        public string samplePhotos { get; set; }
        public int installGuideId { get; set; }
    }
}
