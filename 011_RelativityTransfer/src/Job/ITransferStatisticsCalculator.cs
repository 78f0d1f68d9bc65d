/*
 * Declares a void method that takes a TransferStatistics object and a TransferPathStatus.
 */
namespace Relativity.Transfer.Job
{
	internal interface ITransferStatisticsCalculator
	{
		void Update(TransferStatistics statistics, TransferPathStatus pathStatus);
	}
}
