/*
 * Holds one permission record as a serializable data object: an id, a definition identifier
 * string, the user it belongs to, when it was added and deprecated, and its type. Every property
 * reads and writes its backing field directly with no checks, so callers must fill in each value
 * themselves.
 */
using System;
using TelraRix.Definition;

namespace TelraRix
{
	[Serializable]
	public class Permission
	{
		#region Fields

		private Int64 _permissionId;
		private String _definitionGuid;
		private User _user;
		private DateTime _addedDate;
		/// <summary>
		/// Stays DateTime.MinValue until set, because DateTime is a value type and the constructor
		/// assigns nothing.
		/// </summary>
		private DateTime _deprecatedDate;
		private PermissionTypes _permissionType;

		#endregion

		#region Properties

		public Int64 PermissionId
		{
			get { return this._permissionId; }
			set { this._permissionId = value; }
		}

		public String DefinitionGuid
		{
			get { return this._definitionGuid; }
			set { this._definitionGuid = value; }
		}

		public User User
		{
			get { return this._user; }
			set { this._user = value; }
		}

		public DateTime AddedDate
		{
			get { return this._addedDate; }
			set { this._addedDate = value; }
		}

		public DateTime DeprecatedDate
		{
			get { return this._deprecatedDate; }
			set { this._deprecatedDate = value; }
		}

		public PermissionTypes PermissionType
		{
			get { return this._permissionType; }
			set { this._permissionType = value; }
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the Permission class.
		/// </summary>
		public Permission()
		{
		}
	}
}
