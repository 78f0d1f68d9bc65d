using System.Diagnostics.CodeAnalysis;
using global::Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents a base file storage object.
	/// </summary>
	public abstract class FileStorageBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FileStorageBase"/> class.
		/// </summary>
		protected FileStorageBase()
		{
			// These defaults mean "not in the cloud", no credential, no error and number 0;
			// derived types set the real values through the protected setters.
			CloudInstance = false;
			Credential = null;
			Error = null;
			Name = null;
			Number = 0;
			TenantId = null;
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// Gets or sets whether the instance is hosted in the cloud and contains multiple tenants.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the access is the cloud; otherwise, <see langword="false"/>.
		/// </value>
		public bool CloudInstance { get; protected set; }

		/// <summary>
		/// Gets or sets the file share credential.
		/// </summary>
		/// <value>
		/// The file share credential.
		/// </value>
		public Credential Credential { get; protected set; }

		/// <summary>
		/// Gets the error message when there is an issue with this server objects.
		/// </summary>
		/// <value>
		/// The error message that indicates an issue.
		/// </value>
		public string Error { get; protected set; }

		/// <summary>
		/// Gets or sets the name of the resource server.
		/// </summary>
		/// <value>
		/// The name of the resource server.
		/// </value>
		/// <remarks>
		/// The default value of this property is equal to <see langword="null"/>.
		/// </remarks>
		public string Name { get; protected set; }

		/// <summary>
		/// Gets the number of objects.
		/// </summary>
		/// <value>
		/// The number of objects.
		/// </value>
		public int Number { get; protected set; }

		/// <summary>
		/// Gets the tenant identifier when the instance is in the cloud and contains multiple tenants.
		/// </summary>
		/// <value>
		/// The tenant identifier that indicates the tenant associated with the <see cref="FileStorageBase"/>.
		/// </value>
		public string TenantId { get; protected set; }

		/// <summary>
		/// Gets the object in a peer to peer file share network.
		/// </summary>
		/// <value>
		/// The URI to the server.
		/// </value>
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "This may or may not conform to a standard URI.")]
		public abstract string Url { get; }

		#endregion //Properties
	}
}
