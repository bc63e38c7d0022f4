/*
 * Describes one definition in an update exchange: its name, series, type, deprecation flag,
 * original version, new and latest versions, and a missing flag. The parameterless constructor
 * lets XmlSerializer build instances. The other constructor fills every field except IsMissing,
 * which stays false.
 */
using System;

namespace TelraRix.Definition
{
    [Serializable]
    public class UpdateInfo
    {
        // contructor for serialization
        public UpdateInfo() { }

        public String Name { get; set; }
        public Int64 SeriesId { get; set; }
        public DefinitionTypes DefinitionType { get; set; }
        public Version2 OrigVersion { get; set; }
        public Boolean IsDeprecated { get; set; }

        public Version2 NewVersion { get; set; }
        public Version2 LatestVersion { get; set; }
        public Boolean IsMissing { get; set; }

        /// <summary>
        /// Returns Name, so any string conversion shows the definition's name; a null Name yields
        /// null.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        public UpdateInfo(String name, Version2 origVersion, Int64 seriesId, DefinitionTypes definitionType, Boolean isDeprecated, Version2 newVersion, Version2 latestVersion)
        {
            this.Name = name;
            this.OrigVersion = origVersion;
            this.SeriesId = seriesId;
            this.DefinitionType = definitionType;
            this.IsDeprecated = isDeprecated;

            this.NewVersion = newVersion;
            this.LatestVersion = latestVersion;
        }
    }
}
