using System;
using TelraRix.Extension;

namespace TelraRix.Definition
{
    /// <summary>
    /// DefinitionBase holds the properties that are a part of all providers.
    /// </summary>
    [Serializable]
    public class DefinitionBase
    {
        /// <summary>
        /// What makes this definition unique form the server. This is NOT unique relative to DefinitionType collections.
        /// </summary>
        public long DefinitionId { get; set; }

        /// <summary>
        /// Linking pieces together like languages, versions of a site, etc.
        /// </summary>
        public long SeriesId { get; set; }

        /// <summary>
        /// The date this definition was first sumbitted.
        /// </summary>
        public DateTime AddedDate { get; set; }

        /// <summary>
        /// The date this definition was deprecated.
        /// </summary>
        public DateTime DeprecatedDate { get; set; }

        /// <summary>
        /// The full name of the site.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The definitions version.
        /// </summary>
        public Version2 Version { get; set; }

        /// <summary>
        /// The rights to access a definition from the server.
        /// </summary>
        public PermissionTypes PublicPermission { get; set; }

        /// <summary>
        /// Notes to identify reasons for changing versions (i.e.: "Parsing Gnutella" or "rgx broken on movies, replace with _replacement").
        /// </summary>
        public string ChangeNotes { get; set; }

        /// <summary>
        /// The minimum TR version the definition is valid for if any.
        /// </summary>
        public Version2 MinimumTRVersion { get; set; }

        /// <summary>
        /// Languages supported in the given definition.
        /// </summary>
        public string Language { get; set; }

        /// <summary>
        /// This is used by Toolbar to determine if a definition is Default or not in code.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Cost of using/modyfing a provider.
        /// </summary>
        public decimal Price { get; set; }

        /// <summary>
        /// Returns true if the item is deprecated.
        /// </summary>
        public bool IsDeprecated
        {
            get
            {
                // A default DeprecatedDate means "never deprecated". The test uses local time, so
                // DeprecatedDate is compared as local time.
                if (this.DeprecatedDate != default(DateTime) && DateTime.Now > this.DeprecatedDate) { return true; }
                return false;
            }
        }

        /// <summary>
        /// Checks TR and IsDeprecated to determine if given definition is valid.
        /// </summary>
        public bool IsValid(Version2 TRVersion)
        {
            // A null MinimumTRVersion means any version passes. Version2's < operator does the
            // comparison, and TRVersion is passed straight to it.
            if (this.IsDeprecated || (this.MinimumTRVersion != null && TRVersion < this.MinimumTRVersion)) { return false; }
            return true;
        }

        /// <summary>
        /// Returns the name of the given definition.
        /// </summary>
        public override string ToString()
        {
            return this.Name + " (DefId: " + this.DefinitionId.ToString() + " SeriesId: " + this.SeriesId.ToString() + ")";
        }
    }
}
