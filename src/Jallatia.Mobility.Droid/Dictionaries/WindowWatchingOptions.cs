/*
 * Maps each window-watching status to the sentence shown to the user, and maps a chosen sentence
 * back to its status. The enum is aliased as WatchOption because this static class has the same
 * name as the enum in the Enums namespace.
 */
using System.Collections.Generic;
using WatchOption = Jallatia.Mobility.Enums.WindowWatchingOptions;

namespace Jallatia.Mobility.Dictionaries
{
    public static class WindowWatchingOptions
    {
        public static IDictionary<WatchOption, string> WindowWatchingOptionLookup()
        {
            return new Dictionary<WatchOption, string>
            {
                { WatchOption.onMyWay, "I am on the way" },
                { WatchOption.onTime, "On time" },
                { WatchOption.arrivingAfter, "I will be arrving after..." },
                { WatchOption.notGoing, "I will not make it" }
            };
        }

        /// <summary>
        /// The match on the display text is exact, so the text must equal the dictionary string
        /// character for character. Any other string, including null, falls back to onTime.
        /// </summary>
        public static WatchOption getEnumValue(string dictionaryValue)
        {
            var lookup = WindowWatchingOptionLookup();
            foreach (var entry in lookup)
            {
                if (entry.Value == dictionaryValue)
                {
                    return entry.Key;
                }
            }
            return WatchOption.onTime;
        }
    }
}
