namespace Relativity.Transfer.Aspera.Paths
{
	using global::Aspera.Transfer;

	/// <summary>
	/// Represents an object that resolves path statuses from Aspera file statistics.
	/// </summary>
	internal interface IAsperaPathStatusResolver
	{
		/// <summary>
		/// Resolves a path status from file statistics.
		/// </summary>
		/// <param name="statistics">The statistics to resolve from.</param>
		/// <returns>The path status.</returns>
		TransferPathStatus Resolve(FileStats statistics);
	}
}
