namespace Relativity.Transfer.Job
{
	/// <summary>
	/// Calculates the statistics of a job across its attempts.
	/// </summary>
	internal interface IStatisticsCalculator
	{
		int Count { get; }

		TransferStatistics Calculate(ITransferStatistics previousStatistics);

		void Save(ITransferStatistics statistics);

		void Clear();
	}
}
