/*
 * Strips every ##...## span from a string, matching lazily so that "a ##x## b ##y##" becomes "a  b
 * ".
 */
using System.Text.RegularExpressions;

namespace Jallatia.Mobility.Extensions {
    public static class StringExtensions {
        public static string RemoveReference(this string input) {
            const string references = @"(\##.*?\##)";
            return Regex.Replace(input, references,"");
        }

    }
}
