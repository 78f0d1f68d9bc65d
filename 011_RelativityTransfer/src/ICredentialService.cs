using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for interacting with workspace credentials within Relativity.
	/// </summary>
	public interface ICredentialService
	{
		/// <summary>
		/// Gets the current set of connection properties for the credential service.
		/// </summary>
		/// <value>The current set of connection properties.</value>
		RelativityConnectionInfo ConnectionInfo { get; }

		/// <summary>
		/// Gets or sets the maximum number of retry attempts to facilitate in communications.
		/// </summary>
		/// <value>The maximum number of retry.</value>
		int MaxRetryAttempts { get; set; }

		/// <summary>
		/// Gets or sets the timeout in seconds to facilitate in communications.
		/// </summary>
		/// <value>The timeout in seconds.</value>
		double TimeoutSeconds { get; set; }

		/// <summary>
		/// Asynchronously retrieves a collection of credentials defined within the instance.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The list of credentials.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "This uses a REST API and isn't treated as a simple property.")]
		Task<IEnumerable<Credential>> GetCredentialsAsync(CancellationToken token);

		/// <summary>
		/// Asynchronously retrieves a collection of credentials defined within the instance.
		/// </summary>
		/// <param name="condition">Defines the condition to filter by.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The list of credentials.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "This uses a REST API and isn't treated as a simple property.")]
		Task<IEnumerable<Credential>> GetCredentialsAsync(string condition, CancellationToken token);

		/// <summary>
		/// Asynchronously the retrieves the authenticated Aspera credentials for a resource server.
		/// </summary>
		/// <param name="resourceServerArtifactId">The resource server artifact identifier</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The list of credentials.</returns>
		Task<AsperaCredentials> GetResourceServerAsperaCredentialsAsync(int resourceServerArtifactId, CancellationToken token);
	}
}
