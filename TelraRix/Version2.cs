/*
 * A version number paired with a release type, parsed from text such as "1.2.3-release" and
 * serialized to XML as VersionString plus VersionType. The Version setter fills a missing build
 * with 0, so every comparison operator can rebuild three-part System.Version values from Major,
 * Minor and Build. Revision and VersionType play no part in ordering or in ==.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace TelraRix
{
    [Serializable]
    public class Version2
    {
        private Version version;
        private VersionTypes versionType;

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create the object before it sets
        /// VersionString and VersionType.
        /// </summary>
        public Version2()
        {

        }

        public Version2(string version)
        {
            // The greedy first group splits at the last hyphen: "1.2.3-release" gives "1.2.3" and
            // "release". Text with no hyphen fails to match and goes to the else branch.
            Regex regex = new Regex(@"(.*)-(.*)", RegexOptions.CultureInvariant);
            Match match = regex.Match(version);
            if (match != null && match.Success)
            {
                string versionString = match.Groups[regex.GroupNumberFromName("1")].Value;
                string versionTypeString = match.Groups[regex.GroupNumberFromName("2")].Value;
                // A leading or trailing hyphen, as in "1.2-", leaves one group empty and is
                // rejected.
                if (string.IsNullOrEmpty(versionString) || string.IsNullOrEmpty(versionTypeString))
                {
                    throw new ArgumentException("Invalid Parse");
                }
                Version = new Version(versionString);
                // The parse ignores case, so "Release" and "release" both work; a name that is not
                // in the enum throws ArgumentException.
                VersionType = (VersionTypes)Enum.Parse(typeof(VersionTypes), versionTypeString, true);
            }
            else
            {
                // With no type suffix, VersionType keeps the enum's zero value.
                Version = new Version(version);
            }
        }

        /// <summary>
        /// System.Version has no settable members for XML. VersionString carries it instead. A
        /// two-part version is stored with Build 0, since the comparisons build three parts.
        /// </summary>
        [XmlIgnore]
        public Version Version
        {
            get { return version; }
            set { version = value != null && value.Build < 0 ? new Version(value.Major, value.Minor, 0) : value; }
        }

        public string VersionString
        {
            get
            {
                return Version != null ? Version.ToString() : null;
            }
            set
            {
                // The parsed text goes through the Version setter, so "1.2" is stored as 1.2.0.
                Version = new Version(value);
            }
        }


        public VersionTypes VersionType
        {
            get { return versionType; }
            set { versionType = value; }
        }


        /// <summary>
        /// Release prints as "-release" and any other type prints its enum name; for example, 1.2.0
        /// with Release gives "1.2.0-release".
        /// </summary>
        public override string ToString() =>
            $"{Version}{(VersionType != VersionTypes.Release ? $"-{VersionType}" : "-release")}";

        public static bool operator <(Version2 version, Version2 version2)
        {
            return (version == null ? false : (version2 == null ? false :
                new Version(version.Version.Major, version.Version.Minor,
                    version.Version.Build) < new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build)));
        }

        public static bool operator >(Version2 version, Version2 version2)
        {
            return (version == null ? false : (version2 == null ? false :
                new Version(version.Version.Major, version.Version.Minor,
                    version.Version.Build) > new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build)));
        }

        /// <summary>
        /// Unlike &lt; and &gt;, two nulls count as equal here and return true, while a single null
        /// returns false.
        /// </summary>
        public static bool operator <=(Version2 version, Version2 version2)
        {
            return (version == null ? version2 == null : (version2 == null ? false :
                new Version(version.Version.Major, version.Version.Minor,
                    version.Version.Build) <= new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build)));
        }

        public static bool operator >=(Version2 version, Version2 version2)
        {
            return (version == null ? version2 == null : (version2 == null ? false :
                new Version(version.Version.Major, version.Version.Minor,
                    version.Version.Build) >= new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build)));
        }

        public static bool operator ==(Version2 version, Version2 version2)
        {
            if (ReferenceEquals(version, version2))
            {
                return true;
            }
            if ((object)version == null || (object)version2 == null)
            {
                return false;
            }
            return new Version(version.Version.Major, version.Version.Minor,
                version.Version.Build) == new Version(version2.Version.Major, version2.Version.Minor, version2.Version.Build);
        }


        public static bool operator !=(Version2 version, Version2 version2) =>
            !(version == version2);


        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }


        public override int GetHashCode() =>
            ToString().GetHashCode();


        /// <summary>
        /// Goes through the Version setter; a negative part makes System.Version throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Version2(int major, int minor, int build, VersionTypes versionType = VersionTypes.Unknown)
        {
            Version = new Version(major, minor, build);
            VersionType = versionType;
        }
    }
}
