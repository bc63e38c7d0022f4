using System;

namespace TelraRix.Definition
{
    [Serializable]
    public class FormatEnding : DefinitionBase
    {
        public string Format { get; set; }                  // The text search for the given format in titles.
        public string HowOften { get; set; }                // DEPRECATED!! DO NOT USE!!

        /// <summary>
        /// Returns the name of the given definition.
        /// </summary>
        public override string ToString()
        {
            // Shows Format instead of the base Name.
            return this.Format + " (DefId: " + this.DefinitionId.ToString() + " SeriesId: " + this.SeriesId.ToString() + ")";
        }
    }
}
