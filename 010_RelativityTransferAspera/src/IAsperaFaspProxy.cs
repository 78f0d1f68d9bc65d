namespace Relativity.Transfer.Aspera
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	using global::Aspera.Transfer;

	/// <summary>
	/// Represents an object that can represent a proxy object to the unmanaged C/C++ library FASP for Aspera.
	/// </summary>
	internal interface IAsperaFaspProxy : IDisposable
	{
		/// <summary>
		/// Adds a file transfer listener to the session.
		/// </summary>
		/// <param name="sessionId">The session ID to add the listener to.</param>
		/// <param name="listener">The listener for the job.</param>
		void AddJobListener(Guid sessionId, FileTransferListener listener);

		/// <summary>
		/// Adds a path to a persistent session.
		/// </summary>
		/// <param name="sessionId">The session ID to add the path with the transfer spec to.</param>
		/// <param name="path">The path to add to the persistent session.</param>
		void AddPersistentPath(Guid sessionId, TransferPath path);

		/// <summary>
		/// Cancels a transfer.
		/// </summary>
		/// <param name="sessionId">The session ID to cancel the transfer on.</param>
		/// <param name="persistentSession">true if the session is a persistent session; otherwise, false.</param>
		[SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed", Justification = "Ok")]
		void CancelTransfer(Guid sessionId, bool persistentSession);

		/// <summary>
		/// Specifies whether or not debugging is enabled.
		/// </summary>
		/// <param name="value">true if debugging should be enabled; otherwise, false.</param>
		void DebugEnabled(bool value);

		/// <summary>
		/// Gets the session IDs known.
		/// </summary>
		/// <returns>The list of session IDs known.</returns>
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "This should be exposed as a method.")]
		IEnumerable<Guid> GetSessionIds();

		/// <summary>
		/// Gets session statistics for a certain session.
		/// </summary>
		/// <param name="sessionId">The session ID to get statistics for.</param>
		/// <returns>The session statistics.</returns>
		SessionStats GetSessionStatistics(Guid sessionId);

		/// <summary>
		/// Locks the persistent session.
		/// </summary>
		/// <param name="sessionId">The session ID of the persistent session to lock.</param>
		void LockPersistentSession(Guid sessionId);

		/// <summary>
		/// Removes a file transfer listener from the session.
		/// </summary>
		/// <param name="sessionId">The session ID to remove the listener from.</param>
		/// <param name="listener">The listener for the job.</param>
		void RemoveJobListener(Guid sessionId, FileTransferListener listener);

		/// <summary>
		/// Removes a session.
		/// </summary>
		/// <param name="sessionId">The session ID of the session to remove.</param>
		void RemoveSession(Guid sessionId);

		/// <summary>
		/// Sets the rate for a specific session.
		/// </summary>
		/// <param name="sessionId">The session ID to determine the rate for.</param>
		/// <param name="targetRateKbps">The target rate in kbps.</param>
		/// <param name="minRateKbps">The minimum rate in kbps.</param>
		/// <param name="policy">The policy of how to handle the rate.</param>
		void SetRate(Guid sessionId, int targetRateKbps, int minRateKbps, Policy policy);

		/// <summary>
		/// Starts the setup of the runtime.
		/// </summary>
		void SetupRuntime();

		/// <summary>
		/// Starts an Aspera transfer.
		/// </summary>
		/// <param name="order">The order to transfer.</param>
		/// <param name="jobId">The ID of the job.</param>
		/// <param name="transferRetryCount">The number of times to retry the transfer.</param>
		/// <param name="listener">The event listener.</param>
		/// <returns>The session ID of the newly started transfer.</returns>
		Guid StartTransfer(JobOrder order, Guid jobId, int transferRetryCount, FileTransferListener listener);
	}
}
