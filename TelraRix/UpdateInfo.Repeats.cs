using System;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.ServiceModel;
using System.ComponentModel;
using Microsoft.Windows.Controls;

namespace TelraRix
{
    /// <summary>
    /// Update status of one search definition: the version it had, the version it is moving to and
    /// the newest known version, plus deprecated and missing flags.
    /// </summary>
    public class UpdateInfo
    {
        private string _Name;
        private Int64 _SeriesId;
        private DefinitionTypes _DefinitionType;
        private Version2 _OrigVersion;
        private Boolean _IsDeprecated;
        private Version2 _NewVersion;
        private Version2 _LatestVersion;
        private Boolean _IsMissing;

        /// <summary>
        /// A parameterless constructor that does nothing, kept private so code outside the class
        /// must use the full constructor while a serializer or reflection can still create an
        /// instance.
        /// </summary>
        private UpdateInfo()
        {

        }

        public String Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }

        public Int64 SeriesId
        {
            get { return this._SeriesId; }
            set { this._SeriesId = value; }
        }

        public DefinitionTypes DefinitionType
        {
            get { return this._DefinitionType; }
            set { this._DefinitionType = value; }
        }

        public Version2 OrigVersion
        {
            get { return this._OrigVersion; }
            set { this._OrigVersion = value; }
        }

        public Boolean IsDeprecated
        {
            get { return this._IsDeprecated; }
            set { this._IsDeprecated = value; }
        }

        public Version2 NewVersion
        {
            get { return this._NewVersion; }
            set { this._NewVersion = value; }
        }

        public Version2 LatestVersion
        {
            get { return this._LatestVersion; }
            set { this._LatestVersion = value; }
        }

        public Boolean IsMissing
        {
            get { return this._IsMissing; }
            set { this._IsMissing = value;  }
        }

        /// <summary>
        /// Returns Name, which may be null, since nothing here checks it; list displays that call
        /// ToString show this text.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// IsMissing is not among the parameters, so it stays false until set through its property.
        /// </summary>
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

    #region SuggestedSearch

    /// <summary>
    /// A suggested search that is shown only inside the window set by StartDate and DeprecatedDate,
    /// as reported by IsValid.
    /// </summary>
    public class SuggestedSearch
    {
        private Int32 _Id;
        private DateTime _StartDate;
        private DateTime _DeprecatedDate;
        private SearchTypes _SearchType;
        private string _Search;
        private string _Description;
        private String _ImageURL;

        public Int32 Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }

        public DateTime StartDate
        {
            get { return this._StartDate; }
            set { this._StartDate = value; }
        }

        public DateTime DeprecatedDate
        {
            get { return this._DeprecatedDate; }
            set { this._DeprecatedDate = value; }
        }

        public SearchTypes SearchType
        {
            get { return this._SearchType; }
            set { this._SearchType = value; }
        }

        public string Search
        {
            get { return this._Search; }
            set { this._Search = value; }
        }

        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }

        public String ImageURL
        {
            get { return this._ImageURL; }
            set { this._ImageURL = value; }
        }

        public Boolean IsValid
        {
            get
            {
                // A default (unset) DeprecatedDate means no expiry, and the check is strict, so an
                // item expiring exactly now still counts as valid. Local time is used, so dates
                // are compared as local times.
                if (this.DeprecatedDate != default(DateTime) && this.DeprecatedDate < DateTime.Now) 
                    return false;
                else if (this.StartDate != default(DateTime) && this.StartDate > DateTime.Now)
                    return false;
                else
                    return true;
            }
        }

        public SuggestedSearch()
        {
        }
    }
    #endregion 

    #region NewsStory 

    /// <summary>
    /// A news item with the same date window rule as SuggestedSearch; note the expiry property here
    /// is named DeprecateDate, not DeprecatedDate.
    /// </summary>
    public class NewsStory
    {
        private Int32 _Id;
        private DateTime _StartDate;
        private DateTime _DeprecateDate;
        private String _Title;
        private string _Description;
        private String _ImageURL;
        private String _VideoURL;

        public Int32 Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }

        public DateTime StartDate
        {
            get { return this._StartDate; }
            set { this._StartDate = value; }
        }

        public DateTime DeprecateDate
        {
            get { return this._DeprecateDate; }
            set { this._DeprecateDate = value; }
        }

        public String Title
        {
            get { return this._Title; }
            set { this._Title = value; }
        }

        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }

        public String ImageURL
        {
            get { return this._ImageURL; }
            set { this._ImageURL = value; }
        }

        public String VideoURL
        {
            get { return this._VideoURL; }
            set { this._VideoURL = value; }
        }

        public Boolean IsValid
        {
            get
            {
                // Same rule as SuggestedSearch.IsValid: default dates are treated as unset, expiry
                // is checked before start, and both compare against local DateTime.Now.
                if (this.DeprecateDate != default(DateTime) && this.DeprecateDate < DateTime.Now) 
                    return false;
                else if (this.StartDate != default(DateTime) && this.StartDate > DateTime.Now)
                    return false;
                else
                    return true;
            }
        }

        public NewsStory()
        {

        }
    }

    #endregion

}
