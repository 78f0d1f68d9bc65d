using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for defining service for working with instance settings.
	/// </summary>
	public interface IInstanceSettingService
	{
		/// <summary>
		/// Gets the current set of connection properties for the instance setting service.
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
        /// Asynchronously gets the instance setting in Relativity.
        /// </summary>
        /// <param name="token">Defines the cancellation token to use for the operation.</param>
        /// <returns>The list of instance settings defined in Relativity.</returns>
        [SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK")]
		Task<IEnumerable<InstanceSetting>> GetAllAsync(CancellationToken token);

		/// <summary>
		/// Asynchronously the determines if it's a cloud instance.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>True when it's a cloud instance.</returns>
		Task<bool> GetCloudInstanceAsync(CancellationToken token);

		/// <summary>
		/// Asynchronously the get instance id.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The instance id.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "This is OK")]
		Task<Guid?> GetInstanceIdAsync(CancellationToken token);

		/// <summary>
		/// Asynchronously gets a single instance setting.
		/// </summary>
		/// <param name="section">The section.</param>
		/// <param name="name">The name.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The task result constains the InstanceSetting object for the provided key.</returns>
		Task<InstanceSetting> GetSingleAsync(string section, string name, CancellationToken token);
	}
}
