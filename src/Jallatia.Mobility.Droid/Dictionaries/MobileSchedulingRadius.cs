/*
 * Supplies the radius choices offered in scheduling, as a map from a mileage number to its display
 * text. getEnumValue does the reverse lookup from the display text back to the number.
 */
using System.Collections.Generic;

namespace Jallatia.Mobility.Dictionaries
{
    public static class MobileSchedulingRadius
    {
        public static IDictionary<int, string> Radius()
        {
            // A new dictionary is built on every call, so callers can change their copy without
            // affecting later lookups.
            return new Dictionary<int, string>
            {
                { 25, "25 Miles" },
                { 50, "50 Miles" },
                { 100, "100 Miles" },
                { 150, "150 Miles" },
                { 200, "200 Miles" }
            };
        }

        /// <summary>
        /// Linear scan by exact, case-sensitive text: "100 Miles" gives 100. Unknown or null text
        /// falls back to 25.
        /// </summary>
        public static int getEnumValue(string dictionaryValue)
        {
            var radius = Radius();
            foreach (var entry in radius)
            {
                if (entry.Value == dictionaryValue)
                {
                    return entry.Key;
                }
            }
            return 25;
        }
    }
}
