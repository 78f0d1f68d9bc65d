/*
 * Records the outcome of a support check: a supported flag, an optional error message, and three
 * line lists (log file, standard error, standard output) that callers fill one line at a time and
 * read back in order. Clear puts every member back to the constructor's state so the instance can
 * be reused.
 */
namespace Relativity.Transfer
{
	using System.Collections.Generic;

	/// <summary>
	/// Provides information whether support check was successful.
	/// </summary>
	public sealed class SupportCheckResult : ISupportCheckResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SupportCheckResult"/> class.
		/// </summary>
		public SupportCheckResult()
		{
			this.ErrorMessage = null;
			this.IsSupported = false;
		}

		public string ErrorMessage { get; set; }

		public bool IsSupported { get; set; }

		private readonly List<string> logFileLines = new List<string>();

		/// <summary>
		/// Exposes the live list rather than a snapshot, so lines added after a read still appear
		/// through the same view.
		/// </summary>
		public IReadOnlyList<string> LogFileLines => this.logFileLines;

		readonly List<string> standardError = new List<string>();

		public IReadOnlyList<string> StandardError => this.standardError;

		readonly List<string> standardOutput = new List<string>();

		public IReadOnlyList<string> StandardOutput => this.standardOutput;

		public void AddLogFileLine(string line)
		{
			this.logFileLines.Add(line);
		}

		public void AddStandardError(string line)
		{
			this.standardError.Add(line);
		}

		public void AddStandardOutput(string line)
		{
			this.standardOutput.Add(line);
		}

		public void Clear()
		{
		    this.ErrorMessage = null;
		    this.IsSupported = false;
            this.logFileLines.Clear();
		    this.standardError.Clear();
		    this.standardOutput.Clear();
		}
	}
}
