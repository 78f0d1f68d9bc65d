namespace Relativity.Transfer
{
	using System;
	using System.Globalization;

	using Relativity.Transfer.Resources;

	/// <summary>
	/// Provides a strongly typed container for SQL Resource Servers.
	/// </summary>
	public sealed class SqlResourceServer
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlResourceServer"/> class.
		/// </summary>
		public SqlResourceServer()
		{
			// The parameterless constructor skips validation, so every property may hold zero,
			// null or false until internal code sets it.
			ArtifactId = 0;
			AsperaCredentials = null;
			BcpPath = null;
			CloudInstance = false;
			Name = null;
			ResourceServerType = null;
			Version = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlResourceServer"/> class.
		/// </summary>
		/// <param name="artifactId">The Artifact ID of this instance.</param>
		/// <param name="credentials">The Aspera credentials to use.</param>
		/// <param name="name">The display name of this instance.</param>
		/// <param name="serverType">The type of this instance.</param>
		/// <param name="bcpPath">The network path to the BCP share represented by this instance.</param>
		/// <param name="cloudInstance">A value indicating whether this instance is cloud based or not.</param>
		public SqlResourceServer(int artifactId, AsperaCredentials credentials, string name, ResourceServerType serverType, string bcpPath, bool cloudInstance)
		{
			// Artifact IDs must be positive; zero and negative values are rejected.
			if (artifactId < 1)
			{
				string message = string.Format(CultureInfo.CurrentCulture, CoreStrings.ArtifactOutOfRangeExceptionMessage, "SQL Resource Server");
				throw new ArgumentOutOfRangeException(nameof(artifactId), message);
			}

			// An empty name is rejected the same way as null and reported as
			// ArgumentNullException.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			if (serverType == null)
			{
				throw new ArgumentNullException(nameof(serverType));
			}

			// An empty BCP path is also reported as ArgumentNullException.
			if (string.IsNullOrEmpty(bcpPath))
			{
				throw new ArgumentNullException(nameof(bcpPath));
			}

			// Credentials are not validated and may be null. Version is not set here and stays
			// null.
			ArtifactId = artifactId;
			AsperaCredentials = credentials;
			CloudInstance = cloudInstance;
			Name = name;
			ResourceServerType = serverType;
			BcpPath = bcpPath;
		}

		/// <summary>
		/// Gets the Artifact ID of the SQL Resource Server.
		/// </summary>
		public int ArtifactId
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets the Aspera credentials for the SQL Resource Server.
		/// </summary>
		/// <value>The Aspera credentials.</value>
		public AsperaCredentials AsperaCredentials
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets the UNC representation of the SQL Resource Server BCP share.
		/// </summary>
		public string BcpPath
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is cloud based.
		/// </summary>
		public bool CloudInstance
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets the display name of the SQL Resource Server.
		/// </summary>
		public string Name
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets the type of the SQL Resource Server.
		/// </summary>
		public ResourceServerType ResourceServerType
		{
			get;
			internal set;
		}

		/// <summary>
		/// Gets the expected version of the SQL Resource Server.
		/// </summary>
		public string Version
		{
			get;
			internal set;
		}
	}
}
