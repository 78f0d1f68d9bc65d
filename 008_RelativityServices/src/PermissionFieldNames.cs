using System;

namespace Relativity.Services
{
	/// <summary>
	/// Represents the runtime field names for the Permission Object.
	/// </summary>
	public class PermissionFieldNames
	{
		/// <summary>
		/// Holds the runtime field name for the Permission.Name.
		/// </summary>
		public const string Name = "Name";

		/// <summary>
		/// Holds the runtime field name for the Permission.ArtifactType.
		/// </summary>
		public const string ArtifactType = "ArtifactType";
		
		/// <summary>
		/// Holds the runtime field name for the Permission.ID.
		/// </summary>
		public const string PermissionID = "PermissionID";

		/// <summary>
		/// Holds the runtime field name for the Permission.PermissionType.
		/// </summary>
		public const string PermissionType = "PermissionType";		
	}
}
