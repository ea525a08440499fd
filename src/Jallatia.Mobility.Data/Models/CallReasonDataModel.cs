/*
 * Maps one row of the SQLite CallReason table: an auto-increment local Id, a separate ApiId and a
 * label string.
 */
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("CallReason")]
    public class CallReasonDataModel
    {
        [PrimaryKey, AutoIncrement, Column("Id")]
        public int Id { get; set; }
        public int ApiId { get; set; }
        public string myespLabel { get; set; }
    }
}
