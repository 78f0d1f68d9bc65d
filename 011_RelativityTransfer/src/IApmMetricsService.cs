using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for interacting with Application Performance Monitoring. 
	/// </summary>
	public interface IApmMetricsService
	{
		/// <summary>
		/// Asynchronously submit the <paramref name="result"/> to APM.
		/// </summary>
		/// <param name="result">Defines the result to submit as metrics.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>An awaitable task.</returns>
		Task SubmitTransferResultMetricsAsync(ITransferResult result, CancellationToken token);

		/// <summary>
		/// Asynchronously submit a count metrics type to APM.
		/// </summary>
		/// <param name="metric">Defines the metric to submit to APM.</param>
		/// <param name="count">Defines the count of the event for the submission.</param>
		/// <returns>An awaitable task.</returns>
		Task SubmitCountAsync(ApmMetric metric, long count);

		/// <summary>
		/// Asynchronously submit a timer metrics type to APM.
		/// </summary>
		/// <param name="metric">Defines the metric to submit to APM.</param>
		/// <param name="milliseconds">Defines the timing of the event for the submission.</param>
		/// <returns>An awaitable task.</returns>
		Task SubmitTimerAsync(ApmMetric metric, double milliseconds);
	}
}
