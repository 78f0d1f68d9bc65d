namespace Relativity.Transfer
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Represents a transfer client: it creates transfer jobs, checks it can run and searches paths.
	/// </summary>
	public interface ITransferClient : IDisposable
	{
		WellKnownTransferClient Client { get; }

		ClientConfiguration Configuration { get; }

		string DisplayName { get; }

		Guid Id { get; }

		string Name { get; }

		Task<ITransferJob> CreateJobAsync(ITransferRequest request);

		Task<ITransferJob> CreateJobAsync(ITransferRequest request, CancellationToken token);

		IPathEnumerator CreatePathEnumerator(bool local);

		Task<IConnectionCheckResult> ExecConnectionCheckAsync(DiagnosticsContext context, CancellationToken token);

		Task<ISupportCheckResult> SupportCheckAsync(CancellationToken token);
	}
}
