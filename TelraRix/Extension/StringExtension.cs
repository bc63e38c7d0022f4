using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Xml.Serialization;

namespace TelraRix.Extension
{
    /// <summary>
    /// Null-safe string helpers, XML (de)serialisation and URL pattern filling.
    /// </summary>
    public static class StringExtension
    {
        public static string SerializeToString<T>(this T obj)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var writer = new StringWriterWithEncoding(Encoding.UTF8))
            {
                serializer.Serialize(writer, obj);
                return writer.ToString();
            }
        }

        public static T DeserializeFromString<T>(this string xml)
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static string SafeToLower(this string input)
        {
            return input == null ? null : input.ToLowerInvariant();
        }

        public static bool SafeContains(this string input, string value, bool ignoreCase)
        {
            if (input == null || value == null) { return false; }
            return input.IndexOf(value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) >= 0;
        }

        public static bool SafeContains(this IEnumerable<string> list, string value, bool ignoreCase)
        {
            if (list == null || value == null) { return false; }
            return list.Any(item => item != null && string.Equals(item, value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
        }

        public static int SafeToInt32(this string input)
        {
            return SafeToInt32(input, 0);
        }

        public static int SafeToInt32(this string input, int defaultValue)
        {
            int value;
            return int.TryParse(SafeTrim(input), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static long SafeToInt64(this string input, long defaultValue)
        {
            long value;
            return long.TryParse(SafeTrim(input), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static double SafeToDouble(this string input)
        {
            return SafeToDouble(input, 0d);
        }

        public static double SafeToDouble(this string input, double defaultValue)
        {
            double value;
            return double.TryParse(SafeTrim(input), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static string SafeTrim(this string input)
        {
            return input == null ? null : input.Trim();
        }

        /// <summary>
        /// Decodes HTML entities, folds runs of white space into one space and trims.
        /// </summary>
        public static string SafeClean(this string input)
        {
            if (input == null) { return null; }
            return Regex.Replace(WebUtility.HtmlDecode(input), @"\s+", " ").Trim();
        }

        /// <summary>
        /// Turns line-break tags into line breaks, drops every other tag, then cleans the text.
        /// </summary>
        public static string SafeCleanHtmlReturnTags(this string input)
        {
            if (input == null) { return null; }
            string text = Regex.Replace(input, @"<\s*br\s*/?\s*>|<\s*/\s*p\s*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            text = WebUtility.HtmlDecode(text);
            text = Regex.Replace(text, @"[ \t\r\f\v]+", " ");
            return Regex.Replace(text, @" ?\n ?", "\n").Trim();
        }

        public static string SafeReplace(this string input, string oldValue, string newValue, bool ignoreCase)
        {
            if (string.IsNullOrEmpty(input) || string.IsNullOrEmpty(oldValue)) { return input; }
            return Regex.Replace(input, Regex.Escape(oldValue), (newValue ?? string.Empty).Replace("$", "$$"),
                ignoreCase ? RegexOptions.IgnoreCase | RegexOptions.CultureInvariant : RegexOptions.None);
        }

        public static bool SafeStartsWith(this string input, string value)
        {
            return input != null && value != null && input.StartsWith(value, StringComparison.Ordinal);
        }

        public static bool SafeEndsWith(this string input, string value)
        {
            return input != null && value != null && input.EndsWith(value, StringComparison.Ordinal);
        }

        /// <summary>
        /// Turns escaped quotes, backslashes and line breaks from a page's script text into the
        /// characters they stand for.
        /// </summary>
        public static string SafeFixEscapeCharacter(this string input)
        {
            if (input == null) { return null; }
            return input.Replace("\\\"", "\"").Replace("\\'", "'").Replace("\\n", "\n").Replace("\\/", "/").Replace("\\\\", "\\");
        }

        public static string ToDisplayString(this TimeSpan span)
        {
            if (span.TotalDays >= 1) { return string.Format(CultureInfo.InvariantCulture, "{0}d {1}h {2}m", (int)span.TotalDays, span.Hours, span.Minutes); }
            if (span.TotalHours >= 1) { return string.Format(CultureInfo.InvariantCulture, "{0}h {1}m", span.Hours, span.Minutes); }
            if (span.TotalMinutes >= 1) { return string.Format(CultureInfo.InvariantCulture, "{0}m {1}s", span.Minutes, span.Seconds); }
            return string.Format(CultureInfo.InvariantCulture, "{0}s", span.Seconds);
        }

        public static string RemoveInvalidFileChars(this string fileName)
        {
            if (fileName == null) { return null; }
            char[] invalid = Path.GetInvalidFileNameChars();
            return new string(fileName.Where(c => Array.IndexOf(invalid, c) < 0).ToArray());
        }

        public static bool IsDigits(this string text)
        {
            return !string.IsNullOrEmpty(text) && text.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// Drops the ASCII control characters that don't show (all below a space but tab and the
        /// line breaks, and DEL); every other character stays.
        /// </summary>
        public static string CleanNonVisibleAsciiCharacters(this string input)
        {
            if (input == null) { return null; }
            return new string(input.Where(c => !((c < ' ' && c != '\t' && c != '\r' && c != '\n') || c == '\u007f')).ToArray());
        }

        /// <summary>
        /// A version from text such as "1.2" or "1.2.3.4"; a missing build number is 0, so that
        /// every version has the three parts Version2 compares. Null for text that is no version.
        /// </summary>
        public static Version ToVersion(this string input)
        {
            if (string.IsNullOrEmpty(input)) { return null; }
            Version version;
            if (!Version.TryParse(input.Trim(), out version)) { return null; }
            return version.Build >= 0 ? version : new Version(version.Major, version.Minor, 0);
        }

        public static string UrlEncode(this string input)
        {
            return input == null ? null : Uri.EscapeDataString(input);
        }

        /// <summary>
        /// Decodes a URL-encoded value as a form post carries it: '+' is a space.
        /// </summary>
        public static string URLDecodeHttp(this string input)
        {
            return input == null ? null : WebUtility.UrlDecode(input);
        }

        public static string FromBase64(this string input)
        {
            if (string.IsNullOrEmpty(input)) { return input; }
            string padded = input.Trim().Replace('-', '+').Replace('_', '/');
            padded = padded.PadRight(padded.Length + (4 - padded.Length % 4) % 4, '=');
            return Encoding.UTF8.GetString(Convert.FromBase64String(padded));
        }

        /// <summary>
        /// The parser's message when a pattern is not a valid regular expression, else null.
        /// </summary>
        public static string RegexPatternError(this string pattern)
        {
            if (pattern == null) { return null; }
            try
            {
                new Regex(pattern);
                return null;
            }
            catch (ArgumentException ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Fills each {Name} of a URL pattern with the value of the property Name of the last
        /// parameter that has one, since callers pass the innermost object last (a torrent's GUID
        /// wins over its rover's); a parameter that is itself text (such as the address a proxy
        /// pattern wraps) fills a placeholder that no property fills. Values get the site's
        /// replacement strings and, where asked, URL encoding. With removeUnresolved, a placeholder
        /// nothing fills is dropped; else it stays for a later step (such as {IP}).
        /// </summary>
        public static string ParsePattern(this string pattern, List<object> parameters, List<KVP<string, string>> replacements, bool urlEncode, bool removeUnresolved)
        {
            if (string.IsNullOrEmpty(pattern)) { return null; }
            parameters = parameters ?? new List<object>();
            return Regex.Replace(pattern, @"\{(\w+)\}", match =>
            {
                string name = match.Groups[1].Value;
                foreach (object parameter in Enumerable.Reverse(parameters))
                {
                    PropertyInfo property = parameter == null || parameter is string ? null : parameter.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (property != null && property.GetIndexParameters().Length == 0)
                    {
                        return FillValue(property.GetValue(parameter, null), replacements, urlEncode);
                    }
                }
                string text = parameters.OfType<string>().FirstOrDefault();
                if (text != null) { return FillValue(text, replacements, urlEncode); }
                return removeUnresolved ? string.Empty : match.Value;
            });
        }

        private static string FillValue(object value, List<KVP<string, string>> replacements, bool urlEncode)
        {
            string text = value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
            if (replacements != null)
            {
                foreach (var kvp in replacements.Where(r => !string.IsNullOrEmpty(r.Key)))
                {
                    text = text.Replace(kvp.Key, kvp.Value ?? string.Empty);
                }
            }
            return urlEncode ? text.UrlEncode() : text;
        }

        /// <summary>
        /// True when the value stands in the input as a word of its own, not inside a longer word.
        /// </summary>
        public static bool ContainsDistinct(this string input, string value)
        {
            if (string.IsNullOrEmpty(input) || string.IsNullOrEmpty(value)) { return false; }
            return Regex.IsMatch(input, @"(?<![\p{L}\p{N}])" + Regex.Escape(value) + @"(?![\p{L}\p{N}])", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// True when a search term stands in the title as a word of its own, or joined to the
        /// term before or after it (a title may write two search words as one).
        /// </summary>
        public static bool IsWithin(this string input, string term, string previous, string next)
        {
            if (string.IsNullOrEmpty(input) || string.IsNullOrEmpty(term)) { return false; }
            string title = Regex.Replace(input, @"[._\-]+", " ");
            return title.ContainsDistinct(term.Trim())
                || (!string.IsNullOrEmpty(previous) && title.ContainsDistinct(previous.Trim() + term.Trim()))
                || (!string.IsNullOrEmpty(next) && title.ContainsDistinct(term.Trim() + next.Trim()));
        }

        public static Color ToColor(this string input)
        {
            if (string.IsNullOrEmpty(input)) { return Colors.Transparent; }
            try
            {
                return (Color)ColorConverter.ConvertFromString(input.Trim());
            }
            catch (FormatException)
            {
                return Colors.Transparent;
            }
        }

        /// <summary>
        /// A copy made by an XML round trip, so that no object is shared with the source.
        /// </summary>
        public static T DeepCopy<T>(this T source)
        {
            return source == null ? default(T) : source.SerializeToString().DeserializeFromString<T>();
        }
    }
}
