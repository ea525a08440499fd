/*
 * Reads the DescriptionAttribute text of an enum member. It returns an empty string when T is not
 * an enum or the member has no description.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Jallatia.Mobility.Extensions {
    public static class EnumExtensions {
        public static string GetDescription<T>(this T value) {
            var type = typeof(T);

            if (!type.IsEnum) return string.Empty;

            // The field is looked up by the member's name. The value must therefore be a single
            // defined member, since a combined or undefined value has no field of that name.
            var memInfo = value.GetType().GetField(value.ToString());
            var attributes = memInfo.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];

            if (attributes != null && attributes.Any()) {
                return attributes.First().Description;
            }
            return String.Empty;
        }

    }
}
