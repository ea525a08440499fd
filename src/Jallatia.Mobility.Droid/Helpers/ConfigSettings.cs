/*
 * Gives the platform's personal folder path, looked up again on every read.
 */
using System;

namespace Jallatia.Mobility.Helpers
{
    public static class ConfigSettings
    {
        public static string PersonalFolder => Environment.GetFolderPath(Environment.SpecialFolder.Personal);
    }
}
