namespace Relativity.Transfer
{
	using System.Collections.Generic;
	using System.Threading;

	/// <summary>
	/// Represents a command that transfers a single path.
	/// </summary>
	public interface ITransferPathCommand
	{
		IReadOnlyList<ITransferIssue> Issues { get; }

		void PreExecute(CancellationToken token);

		TransferPathResult Execute(TransferPath path, CancellationToken token);

		void PostExecute(CancellationToken token);
	}
}
