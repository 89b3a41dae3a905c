using System.Globalization;
using Newtonsoft.Json;

namespace Plugin.Sdk.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// A null value gives the text "null".
        /// </summary>
        public static string ToJson(this object value, Formatting formatting) => JsonConvert.SerializeObject(value, formatting);

        /// <summary>
        /// False for a null value; a null part throws from string.Contains.
        /// </summary>
        public static bool ToContains(this string value, string part) => value != null && value.Contains(part);

        /// <summary>The number read in the culture; 0 for null, empty or unparsable text.</summary>
        public static decimal ToDecimal(this string value, CultureInfo cultureInfo) =>
            decimal.TryParse(value, NumberStyles.Number, cultureInfo, out var result) ? result : 0;
    }
}
