using System;
using System.Globalization;

namespace Jallatia.Mobility.Tests
{
    // The phone's language and formats (CultureInfo.CurrentCulture) set to the named culture until disposed.
    sealed class PhoneCulture : IDisposable
    {
        /// <summary>
        /// Captured on construction, so Dispose restores whatever culture was in force before.
        /// </summary>
        readonly CultureInfo phone = CultureInfo.CurrentCulture;

        public PhoneCulture(string name) => CultureInfo.CurrentCulture = new CultureInfo(name);

        public void Dispose() => CultureInfo.CurrentCulture = phone;
    }
}
