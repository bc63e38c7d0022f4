using System;
using System.Collections.Generic;
using TelraRix.Extension;
using System.Text.RegularExpressions;

namespace TelraRix.Definition
{
    [Serializable]
    public class ProxySite : DefinitionBase
    {
        /// <summary>
        /// URL to perform Proxy Acrivity.
        /// </summary>
        public string BaseUrl { get; set; }

        /// <summary>
        /// IP to replace BaseUrl with.
        /// </summary>
        public string BaseUrlIp { get; set; }

        /// <summary>
        /// UrlPattern to put a value into.
        /// </summary>
        public string UrlPattern { get; set; }        

        /// <summary>
        /// List of KVP; key=>regex captures value=>replacementValue. Every replacementValue will have a ',' appended to the end. Then it will remove the last ',' at the end of the string.
        /// </summary>
        public List<KVP<string, string>> RgxErrors { get; set; }

        /// <summary>
        /// Returns true if an input contains an error.
        /// </summary>
        public bool ContainsError(string input)
        {
            if (string.IsNullOrEmpty(input)) { throw new Exception("input cannot be null or empty string."); }
            if (this.RgxErrors == null || this.RgxErrors.Count < 1) { return false; }
            foreach (var error in this.RgxErrors)
            {
                // Same matching rules as SearchSite.ContainsError: only Key is used, with
                // whitespace-insensitive patterns, and empty input throws.
                if (Regex.IsMatch(
                    input,
                    error.Key,
                    RegexOptions.IgnoreCase
                    | RegexOptions.Multiline
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.CultureInvariant))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
