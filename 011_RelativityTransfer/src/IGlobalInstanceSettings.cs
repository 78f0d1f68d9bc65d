using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines settings that are defined at the instance level.
	/// </summary>
	internal interface IGlobalInstanceSettings
	{
		/// <summary>
		/// Asynchronously gets the maximum allowed target data rate.
		/// </summary>
		/// <returns>The maximum allowed target data rate.</returns>
		Task<int?> GetMaxAllowedTargetDataRateMbpsAsync();
	}
}
