/*
 * Tells whether a numeric type id means a picture, using a two-entry name-to-id table that is
 * rebuilt on each call.
 */
using System.Collections.Generic;

namespace Jallatia.Mobility.Dictionaries
{
    public static class APIPhoto
    {
        private static IDictionary<string, int> PhotoTypes()
        {
            return new Dictionary<string, int>
            {
                { "Picture", 1 },
                { "Document", 2 },
            };      
        }

        public static bool isPhoto(int id)
        {
            var lookup = PhotoTypes();

            int result;
            lookup.TryGetValue("Picture", out result);

            // With "Picture" mapped to 1, isPhoto(1) is true and isPhoto(2) is false.
            return id == result;
        }
    }
}
