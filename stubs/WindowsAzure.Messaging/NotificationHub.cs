// Replacement of the WindowsAzure.Messaging package for this build: a push service: Register records the token and tags and returns a registration id (no network).
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;

namespace WindowsAzure.Messaging
{
    public class NotificationHub
    {
        // Every registration made in this process, for the device and the tests.
        public static readonly List<Registration> Registrations = new List<Registration>();

        private readonly string _hubName;

        public NotificationHub(string notificationHubPath, string connectionString, Context context) => _hubName = notificationHubPath;

        public Registration Register(string pnsHandle, params string[] tags)
        {
            var registration = new Registration { RegistrationId = Guid.NewGuid().ToString(), PNSHandle = pnsHandle, Tags = tags };
            lock (Registrations)
            {
                Registrations.Add(registration);
                File.AppendAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "notificationhub.log"),
                    _hubName + " " + registration.RegistrationId + " " + pnsHandle + " [" + string.Join("; ", tags) + "]" + Environment.NewLine);
            }
            return registration;
        }
    }

    public class Registration
    {
        public string RegistrationId { get; set; }
        public string PNSHandle { get; set; }
        public string[] Tags { get; set; }
    }
}
