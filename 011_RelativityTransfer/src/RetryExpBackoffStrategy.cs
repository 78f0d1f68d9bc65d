namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Exponential backoff strategy allows back-pressure to migrate from the server
	/// to thin clients.  Unlike the in-product batching strategies, there is no "wait"
	/// conditional block outside of the short retriable function.
	/// </summary>
	internal sealed class RetryExpBackoffStrategy : IRetryStrategy
	{
		/// <inheritdoc />
		public Func<int, TimeSpan> Calculation
		{
			get
			{
				// The delay doubles with each attempt: attempt 1 waits 2 s, attempt 3 waits 8 s,
				// attempt 5 waits 32 s, with no upper cap.
				return i => TimeSpan.FromSeconds(Math.Pow(2, i));
			}
		}
	}
}
