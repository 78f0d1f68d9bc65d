/*
 * Lists permission kinds as shared PermissionType instances with fixed IDs and names, and maps an
 * ID or a name back to them. GetTypeFromID and GetTypeFromString return the shared instance for a
 * known key and a new instance otherwise, so compare results with Equals, not by reference.
 * Equality and hashing go by ID, so every type with ID 0, including one built from an unknown
 * name, equals Unknown.
 */
using System;
using System.Diagnostics;

namespace Relativity.Services.Permission
{
	[DebuggerDisplay("PermissionTypeID:{ID}")]
	public class PermissionType : IEquatable<PermissionType>
	{
		/// <summary>
		/// Each static field is built once with an object initializer. IDs run from 0 to 11 with no
		/// entry for 5, and Name holds the text that GetTypeFromString matches after upper-casing.
		/// </summary>
		public static readonly PermissionType Unknown = new PermissionType()
		{
			ID = 0,
			Name = "Unknown"
		};

		public static readonly PermissionType View = new PermissionType()
		{
			ID = 1,
			Name = "View"
		};

		public static readonly PermissionType Edit = new PermissionType()
		{
			ID = 2,
			Name = "Edit"
		};

		public static readonly PermissionType Delete = new PermissionType()
		{
			ID = 3,
			Name = "Delete"
		};

		public static readonly PermissionType Secure = new PermissionType()
		{
			ID = 4,
			Name = "Secure"
		};

		public static readonly PermissionType Add = new PermissionType()
		{
			ID = 6,
			Name = "Add"
		};

		public static readonly PermissionType Other = new PermissionType()
		{
			ID = 7,
			Name = "Other"
		};

		public static readonly PermissionType MassAction = new PermissionType()
		{
			ID = 8,
			Name = "Mass Operations"
		};

		public static readonly PermissionType Browser = new PermissionType()
		{
			ID = 9,
			Name = "Browsers"
		};

		public static readonly PermissionType AdminOperations = new PermissionType()
		{
			ID = 10,
			Name = "Admin Operations"
		};

		public static readonly PermissionType Custom = new PermissionType()
		{
			ID = 11,
			Name = "Custom"
		};

		/// <summary>
		/// A new instance takes Unknown's ID and name, so new PermissionType() equals Unknown.
		/// </summary>
		public 	PermissionType()
		{
			ID = 0;
			Name = "Unknown";
		}

		public int ID
		{
			get; 
			set;
		}

		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Each known ID returns the shared static object, the same reference on every call.
		/// </summary>
		public static PermissionType GetTypeFromID(int permissionTypeID)
		{
			PermissionType type;
			switch (permissionTypeID)
			{
				case 0:
					type = Unknown;
					break;
				case 1:
					type = PermissionType.View;
					break;
				case 2:
					type = PermissionType.Edit;
					break;
				case 3:
					type = PermissionType.Delete;
					break;
				case 4:
					type = PermissionType.Secure;
					break;
				case 6:
					type = PermissionType.Add;
					break;
				case 7:
					type = PermissionType.Other;
					break;
				case 8:
					type = PermissionType.MassAction;
					break;
				case 9:
					type = PermissionType.Browser;
					break;
				case 10:
					type = PermissionType.AdminOperations;
					break;
				case 11:
					type = PermissionType.Custom;
					break;
				// Any other ID, such as 5 or -1, gets a new instance named "Unknown" that keeps
				// the given ID, so GetTypeFromID(5).ID is 5.
				default:
					type = new PermissionType();
					type.Name = PermissionType.Unknown.Name;
					type.ID = permissionTypeID;
					break;
			}

			return type;
		}

		/// <summary>
		/// Matching ignores case: both "mass operations" and "Mass Operations" give MassAction,
		/// whose ID is 8. The argument must not be null, because ToUpper is called on it.
		/// </summary>
		public static PermissionType GetTypeFromString(string permissionTypeName)
		{
			PermissionType type;
			switch (permissionTypeName.ToUpper())
			{
				case "UNKNOWN":
					type = Unknown;
					break;
				case "VIEW":
					type = PermissionType.View;
					break;
				case "EDIT":
					type = PermissionType.Edit;
					break;
				case "DELETE":
					type = PermissionType.Delete;
					break;
				case "SECURE":
					type = PermissionType.Secure;
					break;
				case "ADD":
					type = PermissionType.Add;
					break;
				case "OTHER":
					type = PermissionType.Other;
					break;
				case "MASS OPERATIONS":
					type = PermissionType.MassAction;
					break;
				case "BROWSERS":
					type = PermissionType.Browser;
					break;
				case "ADMIN OPERATIONS":
					type = PermissionType.AdminOperations;
					break;
				case "CUSTOM":
					type = PermissionType.Custom;
					break;
				// An unrecognized name, for example "Review", gives a new instance that keeps that
				// name but has ID 0, so it equals Unknown.
				default:
					type = new PermissionType();
					type.Name = permissionTypeName;
					type.ID = PermissionType.Unknown.ID;
					break;
			}

			return type;
		}

		/// <summary>
		/// Equal IDs settle equality before names are looked at, so View equals a type with ID 1
		/// whatever its Name.
		/// </summary>
		public bool Equals(PermissionType other)
		{
			if (other == null)
			{
				return false;
			}
			if (ReferenceEquals(this, other))
			{
				return true;
			}

			var toReturn = ID == other.ID;

			// When the IDs differ, both names are parsed. The check then requires each ID to match
			// its own parsed name and the two parsed IDs to agree. A null Name on either side
			// throws here.
			if (!toReturn)
			{
				var thisType = GetTypeFromString(this.Name);
				var otherType = GetTypeFromString(other.Name);
				toReturn = ID == thisType.ID && other.ID == otherType.ID && thisType.ID == otherType.ID;
			}

			return toReturn;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			// The exact runtime types must match, so a PermissionType and an instance of a derived
			// type are never equal through this overload.
			if (obj.GetType() != this.GetType())
			{
				return false;
			}
			
			return Equals((PermissionType)obj);
		}

		public override int GetHashCode()
		{
			// Equal types always share the ID, while their names may differ.
			return this.ID;
		}
	}
}
