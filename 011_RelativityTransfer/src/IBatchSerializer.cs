using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for serializing transfer paths into batches.
	/// </summary>
	public interface IBatchSerializer
	{
		/// <summary>
		/// Adds the path to the current batch.
		/// </summary>
		/// <param name="path">The path to add.</param>
		void AddTransferPath(TransferPath path);

		/// <summary>
		/// Asynchronously creates a batch from the added paths.
		/// </summary>
		/// <returns>The serialized paths result.</returns>
		Task<SerializedPathsResult> CreateBatchAsync();
	}
}
