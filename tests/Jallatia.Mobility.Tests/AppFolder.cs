using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Jallatia.Mobility.Tests
{
    // Points HOME at a fresh temporary folder before anything runs; the app's Personal folder is HOME/Documents.
    static class AppFolder
    {
        [ModuleInitializer]
        internal static void Init()
        {
            var home = Directory.CreateTempSubdirectory("myesp").FullName;
            // The settings file is written here without creating its folder, so the folder must
            // exist before any test runs.
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
        }
    }
}
