/*
 * Maps one row of the RelatedSr link table. ServiceRequestRepo joins ChildSr and ParentSr against
 * ServiceRequest.SRID.
 */
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("RelatedSr")]
    public class RelatedSrDataModel
    {
        [PrimaryKey, AutoIncrement, Column("Id")]
        public int Id { get; set; }
        public int ParentSr { get; set; }
        public int ChildSr { get; set; }
    }
}
