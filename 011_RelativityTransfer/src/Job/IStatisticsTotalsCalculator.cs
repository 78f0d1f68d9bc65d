/*
 * Declares one parameterless method that returns the aggregated counters as an IStatisticsTotals.
 */
namespace Relativity.Transfer.Job
{
	internal interface IStatisticsTotalsCalculator
	{
		IStatisticsTotals Calculate();
	}
}
