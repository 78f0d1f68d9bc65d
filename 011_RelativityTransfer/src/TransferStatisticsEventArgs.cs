using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the event arguments for a transfer statistics event.
	/// </summary>
	public class TransferStatisticsEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransferStatisticsEventArgs"/> class.
		/// </summary>
		/// <param name="request">Transfer request.</param>
		/// <param name="statistics">Transfer statistics.</param>
		public TransferStatisticsEventArgs(ITransferRequest request, ITransferStatistics statistics)
		{
			// Both arguments are required, so handlers can read Request and Statistics without
			// null checks.
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			if (statistics == null)
			{
				throw new ArgumentNullException(nameof(statistics));
			}

			// Both values are set only here, since the properties are get-only, so they cannot
			// change after construction.
			this.Request = request;
			this.Statistics = statistics;
		}

		/// <summary>
		/// Gets the transfer request.
		/// </summary>
		public ITransferRequest Request
		{
			get;
		}

		/// <summary>
		/// Gets the transfer statistics.
		/// </summary>
		public ITransferStatistics Statistics
		{
			get;
		}
	}
}
