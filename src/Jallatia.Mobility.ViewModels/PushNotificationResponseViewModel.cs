/*
 * Describes a push notification with its id, sr value, send time and message, plus a type object
 * giving a shortName and a rank.
 */
using System;

namespace Jallatia.Mobility.ViewModels
{
    public class PushNotificationResponseViewModel
    {
        public int id { get; set; }
        public int sr { get; set; }
        public DateTimeOffset sentDatetime { get; set; }
        public string message { get; set; }
        public APInotificationType myespPushNotificationType { get; set; }
    }

    public class APInotificationType
    {
        public string shortName { get; set; }
        public int rank { get; set; }
    }
}
