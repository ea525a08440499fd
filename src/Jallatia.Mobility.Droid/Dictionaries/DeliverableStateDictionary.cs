/*
 * Maps a deliverable status label to DeliverableState, folding four labels into Submitted and two
 * into Rejected.
 */
using System.Collections.Generic;
using Jallatia.Mobility.Enums;

namespace Jallatia.Mobility.Dictionaries
{
    public static class DeliverableStateDictionary
    {
        private static IDictionary<string, DeliverableState> DeliverableStateLookup()
        {
            return new Dictionary<string, DeliverableState>
            {
                { "Pending Review", DeliverableState.Submitted },
                { "Approved", DeliverableState.Submitted },
                { "Submitted", DeliverableState.Submitted },
                { "In-Review", DeliverableState.Submitted },
                { "Disabled", DeliverableState.Rejected },
                { "Rejected", DeliverableState.Rejected },
            };
        }

        /// <summary>
        /// Builds a fresh dictionary on every call.
        /// </summary>
        public static DeliverableState getDeliverableState(string value)
        {
            var lookup = DeliverableStateLookup();

            DeliverableState result;
            // The lookup is case-sensitive. An unknown label leaves result at the enum's default
            // value, and a null value makes TryGetValue throw ArgumentNullException.
            lookup.TryGetValue(value, out result);

            return result;
        }
    }
}
