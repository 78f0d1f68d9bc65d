using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for implementing strategies that support retry logic for various workflows.
	/// </summary>
	public interface IRetryStrategy
	{
		/// <summary>
		/// Gets the calculation</summary>
		Func<int, TimeSpan> Calculation { get; }
	}
}
