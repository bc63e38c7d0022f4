/*
 * Extension helpers that flatten key/value collections into one string, joining entries with
 * Statics.Separators[2], and that copy the shared DefinitionBase fields out of a concrete provider
 * object into a new DefinitionBase. The conversion picks its branch from the runtime type name of
 * the object.
 */
using System;
using System.Collections.Generic;
using TelraRix.Extension;

namespace TelraRix.Definition
{
    public static class Extensions
    {
        public static string ToListString(this List<KVP<string, string>> input)
        {
            // Null or empty input gives null, not an empty string; otherwise the entries are
            // joined with Separators[2] and no separator before the first, so three pairs give A,
            // separator, B, separator, C, where each part is the pair's own ToString.
            if (input == null || input.Count < 1) { return null; }
            string ret = null;
            foreach (var kvp in input)
            {
                ret += ret == null ? kvp.ToString() : Statics.Separators[2] + kvp.ToString();
            }
            return ret;
        }

        public static string ToDictionaryString(this Dictionary<string, string> input)
        {
            // Follows the same null-for-empty rule as ToListString; entries come out in the
            // dictionary's enumeration order.
            if (input == null || input.Count < 1) { return null; }
            string ret = null;
            foreach (var kvp in input)
            {
                // Each entry is the key and value joined with Separators[1], so
                // StringExtensions.ToDictionary can read this output back.
                string entry = kvp.Key + Statics.Separators[1] + kvp.Value;
                ret += ret == null ? entry : Statics.Separators[2] + entry;
            }
            return ret;
        }

        /// <summary>
        /// Converts Generic Providers to a DefinitionBase and throws an exception if it's not a Provider
        /// with DefinitionBase as its base.
        /// </summary>
        public static DefinitionBase ToBase(this object obj)
        {
            // A null obj throws NullReferenceException here. Only the short type name is matched,
            // so a subclass of SearchSite or FormatEnding, or any other provider type, falls to
            // the default case and throws.
            Type type = obj.GetType();

            switch (type.Name)
            {
                #region Sites
                // Returns a new object, so later changes to the copy do not touch the provider.
                case "SearchSite":
                    var searchSite = (SearchSite)obj;
                    return new DefinitionBase()
                    {
                        DefinitionId = searchSite.DefinitionId,
                        AddedDate = searchSite.AddedDate,
                        ChangeNotes = searchSite.ChangeNotes,
                        DeprecatedDate = searchSite.DeprecatedDate,
                        IsDefault = searchSite.IsDefault,
                        MinimumTRVersion = searchSite.MinimumTRVersion,
                        Name = searchSite.Name,
                        Price = searchSite.Price,
                        PublicPermission = searchSite.PublicPermission,
                        SeriesId = searchSite.SeriesId,
                        Version = searchSite.Version,
                    };
                #endregion
                #region Formats
                // Both names take the format branch and cast the object to FormatEnding.
                case "SearchFormat":
                case "FormatEnding":
                    var formatEnding = (FormatEnding)obj;
                    return new DefinitionBase()
                    {
                        DefinitionId = formatEnding.DefinitionId,
                        AddedDate = formatEnding.AddedDate,
                        ChangeNotes = formatEnding.ChangeNotes,
                        DeprecatedDate = formatEnding.DeprecatedDate,
                        IsDefault = formatEnding.IsDefault,
                        MinimumTRVersion = formatEnding.MinimumTRVersion,
                        Name = formatEnding.Name,
                        Price = formatEnding.Price,
                        PublicPermission = formatEnding.PublicPermission,
                        SeriesId = formatEnding.SeriesId,
                        Version = formatEnding.Version,
                    };
                #endregion
                default:
                    throw new Exception("Unknown definition type.");
            }
        }
    }
}
