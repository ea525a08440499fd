using System;
using System.IO;
using AndroidStub;
using Jallatia.Mobility.Data.Core;
using Jallatia.Mobility.Droid;
using Jallatia.Mobility.Helpers;
using Newtonsoft.Json;
using Ninject;
using Plugin.Settings;

namespace Jallatia.Mobility.Tests
{
    // A fresh install of the app pointed at EspServer (in-process on 127.0.0.1) started with the given seed
    // (JSON text or an object) on a phone with its network on, the container built as the app builds it at start.
    public sealed class Esp : IDisposable
    {
        public EspServer.Server Server { get; }

        public EspServer.State State => Server.State;

        public Esp(object seed)
        {
            // A string seed is passed through as it is. Anything else is serialized with Json.NET.
            Server = EspServer.Server.Start(seed as string ?? JsonConvert.SerializeObject(seed));
            DeviceState.NetworkOn = true;
            File.Delete(Path.Combine(ConfigSettings.PersonalFolder, "plugin.settings.json"));
            var db = DbConnectionFactory.Instance;
            // Rows are deleted but tables are kept, so the schema survives while each test starts
            // as a fresh install.
            foreach (var table in db.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'"))
            {
                db.Execute($"DELETE FROM \"{table}\"");
            }
            // The URL is set before OnCreate so the app built there talks to this server.
            CrossSettings.Current.AddOrUpdateValue("API_URL", Server.BaseUrl);
            HttpClientInstance.updateUrl(Server.BaseUrl);
            // Clearing the token stops a session from one test carrying into the next.
            HttpClientInstance.ClearToken();
            new MobilityApp().OnCreate();
        }

        public static T Get<T>() => App.Container.Get<T>();

        /// <summary>
        /// Only the server is stopped. SQLite and settings are emptied by the next constructor.
        /// </summary>
        public void Dispose() => Server.Stop();
    }
}
