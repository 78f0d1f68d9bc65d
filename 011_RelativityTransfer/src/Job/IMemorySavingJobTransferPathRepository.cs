namespace Relativity.Transfer.Job
{
	/// <summary>
	/// A job transfer path repository that keeps counters for successful paths instead of the paths.
	/// </summary>
	internal interface IMemorySavingJobTransferPathRepository : IJobTransferPathRepository
	{
		long SuccessfullyTransferredFiles { get; }

		long SuccessfullyTransferredBytes { get; }

		long SuccessfullyTransferredRequestedBytes { get; }
	}
}
