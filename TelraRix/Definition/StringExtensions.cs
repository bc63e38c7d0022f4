/*
 * Parses a delimited key/value string back into a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelraRix.Extension;

namespace TelraRix.Definition
{
    public static class StringExtensions
    {
        public static Dictionary<string, string> ToDictionary(this string input)
        {
            if (string.IsNullOrEmpty(input)) { return null; }
            // Entries split on Separators[2] with empty ones dropped, then each splits on
            // Separators[1]; only the first two parts are used, so text after a second
            // Separators[1] is lost, and a repeated key keeps its first value.
            var kvpStrings = input.Split(new[] { Statics.Separators[2] }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (kvpStrings == null || kvpStrings.Count < 1) { return null; }
            var ret = new Dictionary<string, string>();
            foreach (var kvpString in kvpStrings)
            {
                string[] kvp = kvpString.Split(new[] { Statics.Separators[1] }, StringSplitOptions.None);
                if (!ret.ContainsKey(kvp[0]))
                {
                    ret.Add(kvp[0], kvp[1]);
                }
            }
            return ret;
        }
    }
}
