// Part of the Android stand-in: notification channels, and the platform Fragment the layout bindings name.
using System.Collections.Generic;
using Android.Content;

namespace Android.App
{
    public enum NotificationImportance { High = 4 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>
        /// Channels live in this one in-memory instance for the process, unlike Android, where
        /// created channels persist in the system.
        /// </summary>
        static readonly NotificationManager instance = new NotificationManager();
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();

        public static NotificationManager FromContext(Context context) => instance;

        public NotificationChannel GetNotificationChannel(string channelId) => channels.GetValueOrDefault(channelId);
        public void CreateNotificationChannel(NotificationChannel channel) => channels[channel.Id] = channel;
    }

    public class Fragment : Java.Lang.Object { }
}
