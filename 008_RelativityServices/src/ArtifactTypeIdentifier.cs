using System;
using System.Collections.Generic;
using System.Linq;

namespace Relativity.Services
{
	/// <summary>
	/// This class is used to identify the type of an artifact by either the object ID or the guid.
	/// </summary>
	public class ArtifactTypeIdentifier : IEquatable<ArtifactTypeIdentifier>
	{
		/// <summary>
		/// Initializes a new instace of the ArtifactTypeIdentifier class.
		/// </summary>
		public ArtifactTypeIdentifier()
		{
			// Every constructor starts Guids as a non-null list, so Equals can call Any on it; the
			// setter can still assign null.
			this.Guids = new List<System.Guid>();
		}

		/// <summary>
		/// Initializes a new instance of the ArtifactTypeIdentifier class.
		/// </summary>
		/// <param name="artifactTypeID">
		/// The artifact type ID.
		/// </param>
		public ArtifactTypeIdentifier(int artifactTypeID)
		{
			this.ID = artifactTypeID;
			this.Guids = new List<System.Guid>();
		}

		/// <summary>
		/// Initializes a new instance of the ArtifactTypeIdentifier class.
		/// </summary>
		/// <param name="artifactTypeGuid">
		/// The artifact type guid.
		/// </param>
		public ArtifactTypeIdentifier(Guid artifactTypeGuid)
		{
			// ID is left at 0 here.
			this.Guids = new List<System.Guid>() { artifactTypeGuid };
		}

		/// <summary>
		/// Gets or sets the ID of the artifact type identifier if it is non-zero, the ID will be used to identify the type.
		/// </summary>
		public int ID
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the list of guids of the artifact type identifier. If neither the ID nor the GUID property is populated, an error will be returned.
		/// </summary>
		public List<System.Guid> Guids
		{
			get;
			set;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current ArtifactTypeIdentifier object.
		/// </summary>
		/// <param name="other">
		/// The ArtifactTypeIdentifier object.
		/// </param>
		/// <returns>
		/// True if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		public bool Equals(ArtifactTypeIdentifier other)
		{
			if (other == null)
			{
				return false;
			}

			if (object.ReferenceEquals(this, other))
			{
				return true;
			}

			bool isEqual = false;

			// Compare integer values.
			if (this.ID != 0 && this.ID == other.ID)
			{
				isEqual = true;
			}

			// Compare lists of guids (checks if there is an intersection).
			else if (this.Guids != null && this.Guids.Any() 
				&& other.Guids != null && other.Guids.Any() 
				&& this.Guids.Intersect(other.Guids).Any())
			{
				isEqual = true;
			}

			return isEqual;
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current ArtifactTypeIdentifier object.
		/// </summary>
		/// <param name="obj">
		/// The object to compare with the current object.
		/// </param>
		/// <returns>
		/// True if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			if (object.ReferenceEquals(this, obj))
			{
				return true;
			}

			// Requires the exact runtime type, so an instance of a derived class never equals a
			// base-class instance through this overload.
			if (obj.GetType() != this.GetType())
			{
				return false;
			}

			return this.Equals((ArtifactTypeIdentifier)obj);
		}

		/// <summary>
		/// Used to generate the hash code of the ArtifactTypeIdentifier.
		/// </summary>
		/// <returns>
		/// The hash code.
		/// </returns>
		public override int GetHashCode()
		{
			// Instances are equal on a matching ID or on any shared guid, so no field narrows the hash.
			return 0;
		}
	}
}
