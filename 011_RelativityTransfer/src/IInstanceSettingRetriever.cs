using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for retrieving instance settings.
	/// </summary>
	internal interface IInstanceSettingRetriever
	{
        /// <summary>
        /// Asynchronously gets all the instance settings.
        /// </summary>
        /// <param name="token">Defines the cancellation token to use for the operation.</param>
        /// <returns>The task result constains the list of instance settings.</returns>
        Task<IEnumerable<InstanceSetting>> GetAllAsync(CancellationToken token);

        /// <summary>
        /// Asynchronously gets a single instance setting based on arguments.
        /// </summary>
        /// <param name="section">The section the instance setting is stored in.</param>
        /// <param name="name">The name of the setting to retrieve.</param>
        /// <param name="token">Defines the cancellation token to use for the operation.</param>
        /// <returns>The task result constains the value defiend by the arguments.</returns>
        Task<InstanceSetting> GetSingleAsync(string section, string name, CancellationToken token);
	}
}
