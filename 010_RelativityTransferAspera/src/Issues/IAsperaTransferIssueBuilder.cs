namespace Relativity.Transfer.Aspera.Issues
{
	using global::Aspera.Transfer;

	/// <summary>
	/// Represents an object that builds Aspera transfer issues.
	/// </summary>
	internal interface IAsperaTransferIssueBuilder : ITransferIssueBuilder
	{
		/// <summary>
		/// Creates an Aspera transfer issue from session statistics.
		/// </summary>
		/// <param name="statistics">The statistics for the session.</param>
		/// <returns>The Aspera transfer issue.</returns>
		ITransferIssueBuilder CreateFromStatistics(SessionStats statistics);

		/// <summary>
		/// Creates an Aspera transfer issue from file statistics.
		/// </summary>
		/// <param name="statistics">The statistics for the file.</param>
		/// <returns>The Aspera transfer issue.</returns>
		ITransferIssueBuilder CreateFromStatistics(FileStats statistics);
	}
}
