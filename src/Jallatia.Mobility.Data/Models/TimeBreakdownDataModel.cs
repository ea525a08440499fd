/*
 * Maps one row of the TimeBreakdown table: a start and end time with a description, tied to an
 * SRID and an ApiId.
 */
using System;
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("TimeBreakdown")]
    public class TimeBreakdownDataModel
    {
        [PrimaryKey, AutoIncrement, Column("Id")]
        public int Id { get; set; }
        public int ApiId { get; set; }
        public int SRID { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public string Description { get; set; }
    }
}
