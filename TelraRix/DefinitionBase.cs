/*
 * Serializable record describing one definition: its ids, added and deprecation dates, name,
 * version, public permission, change notes, minimum required program version, default flag and
 * price. IsDeprecated reads the deprecation date against the local clock. IsValid combines that
 * check with the minimum-version rule to decide whether the definition can be used with a given
 * program version. ToString renders the name and both ids as one line of text.
 */
using System;
using System.Linq;



namespace TelraRix
{
    [Serializable()]
    public class DefinitionBase
    {
        private long _DefinitionId;
        private long _SeriesId;
        private DateTime _AddedDate;
        /// <summary>
        /// Left at default(DateTime) when no deprecation is planned; IsDeprecated treats that value
        /// as never deprecated.
        /// </summary>
        private DateTime _DeprecatedDate;
        private string _Name;
        private Version2 _Version;
        private PermissionTypes _PublicPermission;
        private string _ChangeNotes;
        private Version2 _MinimumTRVersion;
        private bool _IsDefault;
        private decimal _Price;



        #region Property DefinitionId
        public long DefinitionId
        {
            get { return _DefinitionId; }
            set { _DefinitionId = value; }
        }
        #endregion

        #region Property SeriesId
        public long SeriesId
        {
            get { return _SeriesId; }
            set { _SeriesId = value; }
        }
        #endregion

        #region Property AddedDate
        public DateTime AddedDate
        {
            get { return _AddedDate; }
            set { _AddedDate = value; }
        }
        #endregion

        #region Property DeprecatedDate
        public DateTime DeprecatedDate
        {
            get { return _DeprecatedDate; }
            set { _DeprecatedDate = value; }
        }

        /// <summary>
        /// Computed on every read from the local clock, so a definition whose date lies in the
        /// future reports false until that moment passes and true afterwards, without any setter
        /// being called.
        /// </summary>
        public bool IsDeprecated
        {
            get
            {
                // The default check comes first so an unset date, which is earlier than any real
                // time, does not count as already deprecated.
                if (DeprecatedDate != default(DateTime) && DateTime.Now > DeprecatedDate)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        #endregion

        #region Property Name
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        #endregion

        #region Property Version
        public Version2 Version
        {
            get { return _Version; }
            set { _Version = value; }
        }
        #endregion

        #region Property PublicPermission
        public PermissionTypes PublicPermission
        {
            get { return _PublicPermission; }
            set { _PublicPermission = value; }
        }
        #endregion

        #region Property ChangeNotes
        public string ChangeNotes
        {
            get { return _ChangeNotes; }
            set { _ChangeNotes = value; }
        }
        #endregion

        #region Property MinimumTRVersion
        public Version2 MinimumTRVersion
        {
            get { return _MinimumTRVersion; }
            set { _MinimumTRVersion = value; }
        }
        #endregion

        #region Property IsDefault
        public bool IsDefault
        {
            get { return _IsDefault; }
            set { _IsDefault = value; }
        }
        #endregion

        #region Property Price
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }
        #endregion

        /// <summary>
        /// Deprecation wins over everything: a deprecated definition is rejected even when
        /// TRVersion meets the minimum. With no MinimumTRVersion set, any TRVersion is accepted,
        /// null included, because TRVersion is never read on that path.
        /// </summary>
        public bool IsValid(Version2 TRVersion)
        {
            if (IsDeprecated)
            {
                return false;
            }
            else if (MinimumTRVersion != null)
            {
                // Uses Version2's >= operator, so a program version equal to the minimum passes.
                if (TRVersion >= MinimumTRVersion)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Example: Name "Alpha", DefinitionId 5, SeriesId 2 gives "Alpha, DefinitionId #5 in
        /// Series #2.". A null Name is joined as an empty string, so the text then starts with the
        /// comma.
        /// </summary>
        public override string ToString()
        {
            string[] Items = new string[6];
            Items[0] = this.Name;
            Items[1] = (", DefinitionId #").ToString();
            Items[2] = this.DefinitionId.ToString();
            Items[3] = (" in Series #").ToString();
            Items[4] = this.SeriesId.ToString();
            Items[5] = (".");
            return String.Join("", Items);
        }
    }
}
