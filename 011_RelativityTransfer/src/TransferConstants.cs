namespace Relativity.Transfer
{
	using System;
	using System.Threading;

	/// <summary>
	/// Constants shared by the transfer jobs.
	/// </summary>
	public static class TransferConstants
	{
		/// <summary>
		/// How long a job waits for its engine to start, stop or complete: without limit.
		/// </summary>
		public static readonly TimeSpan DefaultWaitTimeout = Timeout.InfiniteTimeSpan;
	}
}
