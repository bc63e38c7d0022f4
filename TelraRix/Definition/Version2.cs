/*
 * Holds a System.Version together with a VersionTypes tag, parsed from text such as "1.2.3 beta"
 * or built from major, minor and build numbers. For XML, Version is ignored and rebuilt through
 * the VersionString setter, and VersionType is stored next to it. The ordering and == operators
 * compare only major, minor and build, ignoring revision and the type tag, while IsEqual compares
 * the full Version. ToString joins the version and, unless it is Unknown, the type name.
 */
namespace TelraRix.Definition
{
    using Extension;
    using System;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;

    [Serializable]
    public class Version2
    {
        public Version2()
        {
        }

        public Version2(string version)
        {
            // The pattern needs digits and dots, at most one space, then letters up to the end, so
            // "2.0.1 beta" splits into "2.0.1" and "beta". Plain "2.0.1" has no letters, so it
            // fails to match and goes to the else branch.
            var regex = new Regex(@"^(?<Version>[0-9.]+)\ ?(?<versionType>[a-zA-Z]+)$",RegexOptions.CultureInvariant);
            var match = regex.Match(version);
            if (match != null && match.Success)
            {
                var v = match.Groups[regex.GroupNumberFromName("Version")].Value;
                var vType = match.Groups[regex.GroupNumberFromName("versionType")].Value;

                if (string.IsNullOrEmpty(v) || string.IsNullOrEmpty(vType))
                {
                    throw new ArgumentException("Invalid version number");
                }

                this.Version = v.ToVersion();
                // Parsing ignores case, so "Beta" and "beta" give the same value; a name that is
                // not in VersionTypes makes Enum.Parse throw ArgumentException.
                this.VersionType = (VersionTypes) Enum.Parse(typeof (VersionTypes), vType, true);

            }
            else
            {
                // The whole text goes to ToVersion, and VersionType keeps its default value.
                this.Version = version.ToVersion();
            }
        }

        /// <summary>
        /// Gets or sets the verion.
        /// </summary>
        /// <value>The version.</value>
        [XmlIgnore]
        public Version Version { get; set; }

        /// <summary>
        /// Gets or sets the version string.
        /// </summary>
        /// <value>The version string.</value>
        public string VersionString
        {
            get { return this.Version == null ? null : this.Version.ToString(); }
            // XML deserialization fills Version through this setter, because Version itself
            // carries XmlIgnore.
            set { this.Version = value.ToVersion(); }
        }

        /// <summary>
        /// Gets or sets the type of the version.
        /// </summary>
        /// <value>The type of the version.</value>
        public VersionTypes VersionType { get; set; }

        public static bool operator <(Version2 version, Version2 version2)
        {
            // A null on either side yields false, so null < x and null > x are both false.
            if (version == null || version2 == null)
            {
                return false;
            }

            return new Version(version.Version.Major, version.Version.Minor, version.Version.Build) < new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build);
        }

        public static bool operator >(Version2 version, Version2 version2)
        {
            if (version == null || version2 == null)
            {
                return false;
            }

            return new Version(version.Version.Major, version.Version.Minor, version.Version.Build) > new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build);
        }

        public static bool operator <=(Version2 version, Version2 version2)
        {
            // Two nulls count as equal here, so null <= null is true even though null < null is
            // false.
            if (version == null && version2 == null) return true;
            if (version == null || version2 == null) return false;

            return new Version(version.Version.Major, version.Version.Minor, version.Version.Build) <= new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build);
        }

        public static bool operator >=(Version2 version, Version2 version2)
        {
            if (version == null && version2 == null) return true;
            if (version == null || version2 == null) return false;

            return new Version(version.Version.Major, version.Version.Minor, version.Version.Build) >= new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build);
        }

        public static bool operator ==(Version2 version, Version2 version2)
        {
            // ReferenceEquals also covers two nulls; the casts to object on the next line stop the
            // null test from calling this operator again.
            if (ReferenceEquals(version, version2)) return true;
            if ((object)version == null || (object)version2 == null) return false;
            // VersionType is not compared, so "1.0.0 alpha" == "1.0.0 beta" is true.
            return new Version(version.Version.Major, version.Version.Minor, version.Version.Build) == new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build);
        }

        public static bool IsEqual(Version2 version, Version2 version2)
        {
            if (ReferenceEquals(version, version2)) return true;
            if ((object)version == null || (object)version2 == null) return false;
            return version.Version == version2.Version;
        }

        public static bool operator !=(Version2 version, Version2 version2)
        {
            return !(version == version2);
        }

        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The hash comes from the ToString text, so it includes the type name whenever that
            // name is appended.
            return this.ToString().GetHashCode();
        }

        public Version2(int major, int minor, int build, VersionTypes versionType = VersionTypes.Unknown)
        {
            Version = new Version(major,minor,build);
            VersionType = versionType;
        }

        public override string ToString()
        {
            // A type other than Unknown is added after a single space, giving text such as "1.2.3
            // Beta" that the string constructor can parse back.
            return Version.ToString() + (VersionType != VersionTypes.Unknown ? " " + VersionType : "");
        }
    }
}
