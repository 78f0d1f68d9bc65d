using System.Collections.Generic;

namespace Relativity.Transfer
{
	/// <summary>
	/// The i support check result.
	/// </summary>
	public interface ISupportCheckResult
	{
		/// <summary>
		/// Gets or sets a value indicating whether is supported.
		/// </summary>
		bool IsSupported { get; set; }

		/// <summary>
		/// Gets the error message.
		/// </summary>
		string ErrorMessage { get; }

		/// <summary>
		/// Gets the log file lines.
		/// </summary>
		IReadOnlyList<string> LogFileLines { get; }

		/// <summary>
		/// Gets the standard error.
		/// </summary>
		IReadOnlyList<string> StandardError { get; }

		/// <summary>
		/// Gets the standard output.
		/// </summary>
		IReadOnlyList<string> StandardOutput { get; }
	}
}
