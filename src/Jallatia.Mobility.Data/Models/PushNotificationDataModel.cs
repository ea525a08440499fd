/*
 * Maps one row of the PushNotifications table, keyed by a caller-supplied id. It holds the srId,
 * send time, message text and type description and rank.
 */
using System;
using SQLite;

namespace Jallatia.Mobility.Data.Models
{
    [Table("PushNotifications")]
    public class PushNotificationDataModel
    {
        [PrimaryKey]
        public int id { get; set; }
        public int srId { get; set; }
        public DateTimeOffset sentOn { get; set; }
        public string message { get; set; }
        public string typeDescription { get; set; }
        public int typeRank { get; set; }
    }
}
