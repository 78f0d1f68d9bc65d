using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for interacting with the Relativity Manager REST API.
	/// </summary>
	public interface IRelativityManagerService : IDisposable
	{
		/// <summary>
		/// Gets the current set of connection properties for the file storage search service.
		/// </summary>
		/// <value>The current set of connection properties.</value>
		RelativityConnectionInfo ConnectionInfo { get; }

		/// <summary>
		/// Asynchronously gets the instance setting in Relativity.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The list of instance settings defined in Relativity.</returns>
		[SuppressMessage(
			"Microsoft.Design",
			"CA1006:DoNotNestGenericTypesInMemberSignatures",
			Justification = "A custom object is unnecessary.")]
		Task<IEnumerable<InstanceSetting>> GetInstanceSettingsAsync(CancellationToken token);

		/// <summary>
		/// Asynchronously gets a single instance setting.
		/// </summary>
		/// <param name="section">The section.</param>
		/// <param name="name">The name.</param>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>The task result constains the InstanceSetting object for the provided key.</returns>
		Task<InstanceSetting> GetSingleInstanceSettingAsync(
			string section,
			string name,
			CancellationToken token);

		/// <summary>
		/// Asynchronously the determines if it's a cloud instance.
		/// </summary>
		/// <param name="token">Defines the cancellation token to use for the operation.</param>
		/// <returns>True when it's a cloud instance.</returns>
		Task<bool> GetCloudInstanceAsync(CancellationToken token);
	}
}
