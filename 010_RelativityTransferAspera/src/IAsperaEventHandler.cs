namespace Relativity.Transfer.Aspera
{
	using System;
	using System.Threading;

	/// <summary>
	/// Represents an object that can handle Aspera events from the FASP library.
	/// </summary>
	internal interface IAsperaEventHandler
	{
		/// <summary>
		/// Gets the current status of the transfer.
		/// </summary>
		/// <returns>The status of the transfer.</returns>
		TransferStatus GetTransferStatus();

		/// <summary>
		/// Handles an Aspera event.
		/// </summary>
		/// <param name="asperaEvent">The Aspera event we are handling.</param>
		void HandleEvent(AsperaEvent asperaEvent);

		/// <summary>
		/// Waits for the start job event to be received.
		/// </summary>
		/// <param name="token">The cancellation token for the operation.</param>
		/// <param name="timeout">The maximum amount of time to wait.</param>
		void WaitStartJob(CancellationToken token, TimeSpan timeout);

		/// <summary>
		/// Waits for the stop job event to be received.
		/// </summary>
		/// <param name="token">The cancellation token for the operation.</param>
		/// <param name="timeout">The maximum amount of time to wait.</param>
		void WaitStopJob(CancellationToken token, TimeSpan timeout);
	}
}
