namespace Relativity.Transfer
{
	using System;
	using System.Globalization;
	using Resources;

	/// <summary>
	///     Represents an artifact which stores the Resource Server artifacts and loosely defines access control.
	/// </summary>
	public sealed class ResourcePool
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="ResourcePool" /> class.
		/// </summary>
		public ResourcePool()
		{
			// Leaves id 0 and a null name, values the validating constructor would reject.
			this.ArtifactId = 0;
			this.Name = null;
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="ResourcePool" /> class.
		/// </summary>
		/// <param name="artifactId">
		///     The artifact id.
		/// </param>
		/// <param name="name">
		///     The name.
		/// </param>
		public ResourcePool(int artifactId, string name)
		{
			// Ids below 1 are rejected; the message names the artifact kind as Resource Pool.
			if (artifactId < 1)
			{
				string errorMessage = string.Format(CultureInfo.CurrentCulture, CoreStrings.ArtifactOutOfRangeExceptionMessage, "Resource Pool");
				throw new ArgumentOutOfRangeException(nameof(artifactId), errorMessage);
			}

			// Empty names also throw ArgumentNullException.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			this.ArtifactId = artifactId;
			this.Name = name;
		}

		/// <summary>
		///     Gets the artifact id of the Resource Pool artifact.
		/// </summary>
		public int ArtifactId { get; internal set; }

		/// <summary>
		///     Gets the name of the Resource Pool artifact.
		/// </summary>
		public string Name { get; internal set; }
	}
}
