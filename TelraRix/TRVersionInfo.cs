/*
 * Describes one release: its four-part version, the dates it was added and deprecated, a download
 * location and change notes. The constructors set the version and, optionally, the notes. IsValid
 * reports whether the release is still usable, and ToString prints only the version.
 */
#region

using System;

#endregion

namespace TelraRix
{
    public class TRVersionInfo
    {
        #region Constructors

        public TRVersionInfo()
        {
        }

        public TRVersionInfo(int Major, int Minor, int Build, int Revision)
        {
            TRVersion = new Version2(Major, Minor, Build, Revision);
        }

        public TRVersionInfo(int Major, int Minor, int Build, int Revision, string Notes)
        {
            TRVersion = new Version2(Major, Minor, Build, Revision);
            ChangeNotes = Notes;
        }

        #endregion

        #region Properties

        public long TRVersionId { get; set; }

        public DateTime AddedDate { get; set; }

        /// <summary>
        /// DateTime.MinValue, the default when nothing is assigned, stands for never deprecated.
        /// </summary>
        public DateTime DeprecatedDate { get; set; }

        public Version2 TRVersion { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether [requires full user install].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [requires full user install]; otherwise, <c>false</c>.
        /// </value>
        public bool RequiresFullUserInstall { get; set; }

        public string DownloadUrl { get; set; }

        public string ChangeNotes { get; set; }

        #endregion

        #region Validation

        public bool IsValid
        {
            get
            {
                // The date is compared with local time, so a deprecation date of yesterday gives
                // false, while tomorrow or no date gives true.
                if (DeprecatedDate != DateTime.MinValue && DeprecatedDate < DateTime.Now)
                    return false;

                return true;
            }
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return TRVersion.ToString();
        }

        #endregion
    }
}
