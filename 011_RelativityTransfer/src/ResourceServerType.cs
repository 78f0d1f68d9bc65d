using System;
using System.Linq;
using global::Relativity.Transfer.Resources;
using global::System.Globalization;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents a resource server type object.
	/// </summary>
	/// <seealso cref="ResourceServerType"/>
	public sealed class ResourceServerType
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourceServerType"/> class.
		/// </summary>
		public ResourceServerType()
		{
			// Zero means no type was assigned. CreateResourceServer uses it when the server DTO
			// has no server type.
			ArtifactId = 0;
			Name = null;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ResourceServerType"/> class.
		/// </summary>
		/// <param name="artifactId">
		/// The artifact identifier.
		/// </param>
		/// <param name="name">
		/// The name of the <see cref="ResourceServerType"/>.
		/// </param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="artifactId"/> is less than 1.
		/// </exception>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="name"/> is <c>null</c> or empty.
		/// </exception>
		public ResourceServerType(int artifactId, string name)
		{
			// Artifact ids start at 1, so zero and negative values are rejected here, even though
			// the default constructor allows 0.
			if (artifactId < 1)
			{
				var message = string.Format(CultureInfo.CurrentCulture, CoreStrings.ArtifactOutOfRangeExceptionMessage, "Resource Server Type");
				throw new ArgumentOutOfRangeException(nameof(artifactId), message);
			}

			// A null or empty name throws ArgumentNullException in both cases.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			ArtifactId = artifactId;
			Name = name;
		}

		#endregion //Constructors

		#region Fields

		/// <summary>
		/// Represents the resource server name for an agent resource server.
		/// </summary>
		public const string AgentResourceServerType = "Agent";

		/// <summary>
		/// Represents the resource server name for a cache resource server.
		/// </summary>
		public const string CacheLocationAltResourceServerType = "CacheLocation";

		/// <summary>
		/// Represents the resource server name for a cache resource server.
		/// </summary>
		public const string CacheLocationResourceServerType = "Cache Location Server";

		/// <summary>
		/// Represents the resource server name for a file share resource server.
		/// </summary>
		public const string FileShareResourceServerType = "Fileshare";

		/// <summary>
		/// Represents the resource server name for a internal Relativity services resource server.
		/// </summary>
		public const string ServicesResourceServerType = "Services";

		/// <summary>
		/// Represents the resource server name for a SQL resource server.
		/// </summary>
		public const string SqlPrimaryAltResourceServerType = "SqlPrimary";

		/// <summary>
		/// Represents the resource server name for a SQL resource server.
		/// </summary>
		public const string SqlPrimaryResourceServerType = "SQL - Primary";

		/// <summary>
		/// Represents the resource server name for a SQL resource server.
		/// </summary>
		public const string SqlDistributedAltResourceServerType = "SqlDistributed";

		/// <summary>
		/// Represents the resource server name for a SQL resource server.
		/// </summary>
		public const string SqlDistributedResourceServerType = "SQL - Distributed";

		/// <summary>
		/// Represents the web Api resource server name that is used only to access web Api for Relativity Forms authentication.
		/// </summary>
		public const string WebApiFormsAuthenticationAltResourceServerType = "WebApiFormsAuth";

		/// <summary>
		/// Represents the web Api resource server name that is used only to access web Api for Relativity Forms authentication.
		/// </summary>
		public const string WebApiFormsAuthenticationResourceServerType = "WebAPI:Forms Authentication";

		/// <summary>
		/// Represents the web Api resource server name that is used only to access web Api for Active Directory authentication.
		/// </summary>
		public const string WebApiAdAuthenticationResourceServerType = "WebAPI:AD Authentication";

		/// <summary>
		/// Represents the web resource server name.
		/// </summary>
		public const string WebBackgroundProcessingAltResourceServerType = "WebBackgroundProcessing";

		/// <summary>
		/// Represents the web resource server name.
		/// </summary>
		public const string WebBackgroundProcessingResourceServerType = "Web Background Processing";

		/// <summary>
		/// Represents the web resource server name.
		/// </summary>
		public const string WebDistributedFormsAuthenticationAltResourceServerType = "WebDistributedFormsAuth";

		/// <summary>
		/// Represents the web resource server name.
		/// </summary>
		public const string WebDistributedFormsAuthenticationResourceServerType = "Web - Distributed:Forms Authentication";

		/// <summary>
		/// Represents the web resource server name that is used only to access web for Active Directory authentication.
		/// </summary>
		public const string WebAdAuthenticationResourceServerType = "Web:AD Authentication";

		/// <summary>
		/// Represents the web resource server name.
		/// </summary>
		public const string WebFormsAuthenticationResourceServerType = "Web:Forms Authentication";

		/// <summary>
		/// Represents the web resource server name.
		/// </summary>
		public const string WebFormsAuthenticationAltResourceServerType = "WebFormsAuth";

		/// <summary>
		/// Represents the resource server name for a worker resource server.
		/// </summary>
		public const string WorkerResourceServerType = "Worker";

		/// <summary>
		/// Represents the conductor resource server name that is used only to access worker manager server information.
		/// </summary>
		public const string WorkerManagerResourceServerType = "Worker Manager Server";

		/// <summary>
		/// Represents the conductor resource server name that is used only to access worker manager server information.
		/// </summary>
		public const string WorkerManagerAltResourceServerType = "Worker Manager";

		#endregion //Fields

		#region Properties

		/// <summary>
		/// Gets or sets the unique artifact identifier for the resource server type.
		/// </summary>
		/// <value>
		/// The unique artifact identifier for the resource server type.
		/// </value>
		/// <remarks>
		/// The default value of this property is equal to zero.
		/// </remarks>
		public int ArtifactId { get; internal set; }

		/// <summary>
		/// Gets or sets the descriptive name of the resource server type.
		/// </summary>
		/// <value>
		/// The descriptive name of the resource server type.
		/// </value>
		/// <remarks>
		/// The default value of this property is equal to <see langword="null"/>.
		/// </remarks>
		public string Name { get; internal set; }

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns whether the <see cref="ResourceServer"/> is of the expected file share type.
		/// </summary>
		/// <param name="serverType">
		/// The <see cref="ResourceServer"/> to evaluate.
		/// </param>
		/// <returns>
		/// <value>
		/// <see langword="true"/> if the <see cref="ResourceServer"/> matches the expected file share type.
		/// </value>
		/// </returns>
		public static bool IsFileShareMatch(ResourceServerType serverType) => IsMatch(serverType, FileShareResourceServerType);

		/// <summary>
		/// Returns whether the <see cref="ResourceServer"/> is of the expected SQL server type.
		/// </summary>
		/// <param name="serverType">
		/// The <see cref="ResourceServer"/> to evaluate.
		/// </param>
		/// <returns>
		/// <value>
		/// <see langword="true"/> if the <see cref="ResourceServer"/> matches the expected SQL server type.
		/// </value>
		/// </returns>
		public static bool IsSqlMatch(ResourceServerType serverType) => IsSqlPrimaryMatch(serverType) || IsSqlDistributedMatch(serverType);

		/// <summary>
		/// Returns whether the <see cref="ResourceServer"/> is of the expected SQL server type.
		/// </summary>
		/// <param name="serverType">
		/// The <see cref="ResourceServer"/> to evaluate.
		/// </param>
		/// <returns>
		/// <value>
		/// <see langword="true"/> if the <see cref="ResourceServer"/> matches the expected SQL server type.
		/// </value>
		/// </returns>
		public static bool IsSqlPrimaryMatch(ResourceServerType serverType) => IsMatch(serverType, SqlPrimaryResourceServerType, SqlPrimaryAltResourceServerType);

		/// <summary>
		/// Returns whether the <see cref="ResourceServer"/> is of the expected SQL server type.
		/// </summary>
		/// <param name="serverType">
		/// The <see cref="ResourceServer"/> to evaluate.
		/// </param>
		/// <returns>
		/// <value>
		/// <see langword="true"/> if the <see cref="ResourceServer"/> matches the expected SQL server type.
		/// </value>
		/// </returns>
		public static bool IsSqlDistributedMatch(ResourceServerType serverType) => IsMatch(serverType, SqlDistributedResourceServerType, SqlDistributedAltResourceServerType);

		/// <summary>
		/// Returns whether the <see cref="ResourceServer"/> is of the expected server type.
		/// </summary>
		/// <param name="serverType">
		/// The <see cref="ResourceServer"/> to evaluate.
		/// </param>
		/// <param name="expected">
		/// The expected name values.
		/// </param>
		/// <returns>
		/// <value>
		/// <see langword="true"/> if the <see cref="ResourceServer"/> matches the expected server type.
		/// </value>
		/// </returns>
		public static bool IsMatch(ResourceServerType serverType, params string[] expected)
		{
			// Names are compared ordinally and ignoring case, so "fileshare" matches "Fileshare".
			// A null serverType gives false. A null Name only matches a null entry in expected,
			// and a null expected array throws.
			return serverType != null && expected.Any(x => string.Compare(serverType.Name, x, StringComparison.OrdinalIgnoreCase) == 0);
		}

		#endregion //Methods
	}
}
