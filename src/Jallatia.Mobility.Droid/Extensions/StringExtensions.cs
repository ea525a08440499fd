using System.Text.RegularExpressions;

namespace Jallatia.Mobility.Extensions {
    public static class StringExtensions {
        public static string RemoveReference(this string input) {
            const string references = @"(\##.*?\##)";
            string result = Regex.Replace(input, references,"");

            return result;
        }

    }
}
