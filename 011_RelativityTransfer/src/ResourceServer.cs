namespace Relativity.Transfer
{
	using System;
	using System.Globalization;

	using Relativity.Transfer.Resources;

	/// <summary>
	///     Represents a Resource Server in a Relativity Environment that stores a Foreign Key to a Resource Pool artifact.
	/// </summary>
	public sealed class ResourceServer
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="ResourceServer" /> class.
		/// </summary>
		public ResourceServer()
		{
			// The parameterless constructor skips all validation; the service fills instances
			// through the internal setters, taking the artifact id and name straight from the
			// response.
			this.ArtifactId = 0;
			this.CloudInstance = false;
			this.Name = null;
			this.ResourcePool = null;
			this.ResourceServerType = null;
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="ResourceServer" /> class.
		/// </summary>
		/// <param name="artifactId">
		///     The Resource Pool artifact id.
		/// </param>
		/// <param name="name">
		///     The Resource Pool name.
		/// </param>
		/// <param name="resourceServerType">
		///     The type of Resource Server.
		/// </param>
		/// <param name="cloudInstance">
		///     This is true if the FileShare is located in a cloud instance, otherwise false
		/// </param>
		public ResourceServer(int artifactId, string name, ResourceServerType resourceServerType, bool cloudInstance)
			: this(artifactId, name, resourceServerType, null, cloudInstance)
		{
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="ResourceServer" /> class.
		/// </summary>
		/// <param name="artifactId">
		///     The Resource Pool artifact id.
		/// </param>
		/// <param name="name">
		///     The Resource Pool name.
		/// </param>
		/// <param name="resourceServerType">
		///     The type of Resource Server.
		/// </param>
		/// <param name="resourcePool">
		///     The Resource Pool.
		/// </param>
		/// <param name="cloudInstance">
		///     This is true if the FileShare is located in a cloud instance, otherwise false
		/// </param>
		public ResourceServer(int artifactId, string name, ResourceServerType resourceServerType, ResourcePool resourcePool, bool cloudInstance)
		{
			// Artifact ids must be 1 or greater; 0 and negative ids are rejected.
			if (artifactId < 1)
			{
				string errorMessage = string.Format(CultureInfo.CurrentCulture, CoreStrings.ArtifactOutOfRangeExceptionMessage, "Resource Server");
				throw new ArgumentOutOfRangeException(nameof(artifactId), errorMessage);
			}

			// An empty name throws ArgumentNullException, the same as null.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			if (resourceServerType == null)
			{
				throw new ArgumentNullException(nameof(resourceServerType));
			}

			this.ArtifactId = artifactId;
			this.Name = name;
			this.ResourceServerType = resourceServerType;
			// The pool is optional and may stay null; the four-argument constructor always passes
			// null.
			this.ResourcePool = resourcePool;
			this.CloudInstance = cloudInstance;
		}

		/// <summary>
		///     Gets the artifact id of the Resource Server artifact.
		/// </summary>
		public int ArtifactId { get; internal set; }

		/// <summary>
		///     Gets a value indicating whether this resource server is a cloud instance.
		/// </summary>
		public bool CloudInstance { get; internal set; }

		/// <summary>
		///     Gets the name of the Resource Server artifact.
		/// </summary>
		public string Name { get; internal set; }

		/// <summary>
		///     Gets the Resource Pool which stores the Resource Server artifact.
		/// </summary>
		public ResourcePool ResourcePool { get; internal set; }

		/// <summary>
		///     Gets the type of the Resource Server.
		/// </summary>
		public ResourceServerType ResourceServerType { get; internal set; }
	}
}
