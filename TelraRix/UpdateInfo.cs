/*
 * Holds one user's identity, name parts, login, contact and payment email as plain data, with each
 * public property reading and writing its own private backing field and nothing checked or
 * derived. ToString gives the username for display, and the empty constructor leaves every field
 * at its type default until properties are set.
 */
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
    /// Marked Serializable, so every field, including Password, is part of the serialized form.
    /// </summary>
    [Serializable]
    public class User
    {
        /// <summary>
        /// With [Serializable] runtime serialization the private field names, not the property
        /// names, identify stored values, so renaming a backing field stops earlier serialized data
        /// from mapping onto it.
        /// </summary>
        private Int64 _UserId;
        /// <summary>
        /// Both date fields hold DateTime.MinValue until set, because DateTime is a value type, and
        /// the Int64 id likewise starts at 0.
        /// </summary>
        private DateTime _AddedDate;
        private DateTime _DeprecatedDate;
        private String _Prefix;
        private String _FirstName;
        private String _MiddleName;
        private String _LastName;
        private String _Suffix;
        private String _Username;
        private String _Password;
        private String _Email;
        private String _Phone;
        private String _Website;
        private String _AvatarUrl;
        private String _PaypalEmail;

        public Int64 UserId
        {
            get { return this._UserId; }
            set { this._UserId = value; }
        }

        public DateTime AddedDate
        {
            get { return this._AddedDate; }
            set { this._AddedDate = value; }
        }

        public DateTime DeprecatedDate
        {
            get { return this._DeprecatedDate; }
            set { this._DeprecatedDate = value; }
        }

        /// <summary>
        /// Every setter stores any value, null or empty included, with no validation or trimming,
        /// so callers own any format rules for these strings.
        /// </summary>
        public String Prefix
        {
            get { return this._Prefix; }
            set { this._Prefix = value; }
        }

        public String FirstName
        {
            get { return this._FirstName; }
            set { this._FirstName = value; }
        }

        public String MiddleName
        {
            get { return this._MiddleName; }
            set { this._MiddleName = value; }
        }

        public String LastName
        {
            get { return this._LastName; }
            set { this._LastName = value; }
        }

        public String Suffix
        {
            get { return this._Suffix; }
            set { this._Suffix = value; }
        }

        public String Username
        {
            get { return this._Username; }
            set { this._Username = value; }
        }

        public String Password
        {
            get { return this._Password; }
            set { this._Password = value; }
        }

        public String Email
        {
            get { return this._Email; }
            set { this._Email = value; }
        }

        public String Phone
        {
            get { return this._Phone; }
            set { this._Phone = value; }
        }

        public String Website
        {
            get { return this._Website; }
            set { this._Website = value; }
        }

        public String AvatarUrl
        {
            get { return this._AvatarUrl; }
            set { this._AvatarUrl = value; }
        }

        public String PaypalEmail
        {
            get { return this._PaypalEmail; }
            set { this._PaypalEmail = value; }
        }

        /// <summary>
        /// Returns Username, so a null Username gives a null display text.
        /// </summary>
        public override string ToString()
        {
            // WPF item controls without a template fall back to ToString, so a list of users shows
            // each one by username.
            return this.Username;
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances, so keep this
        /// one if other constructors are added.
        /// </summary>
        public User()
        {
        }
    }
}
