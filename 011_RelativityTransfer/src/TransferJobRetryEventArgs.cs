using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Provides event data for a transfer job retry event.
	/// </summary>
	public class TransferJobRetryEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransferJobRetryEventArgs" /> class.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <param name="count">The retry attempt.</param>
		/// <param name="maxAttempts">The maximum retry attempts.</param>
		public TransferJobRetryEventArgs(ITransferRequest request, int count, int maxAttempts)
		{
			// Only the request is required. Count and maxAttempts are stored unchecked, and
			// nothing ensures Count stays at or below MaxAttempts.
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			this.Request = request;
			this.Count = count;
			this.MaxAttempts = maxAttempts;
		}

		/// <summary>
		/// Gets the request.
		/// </summary>
		/// <value>The request.</value>
		public ITransferRequest Request { get; }

		/// <summary>
		/// Gets the retry attempt.
		/// </summary>
		/// <value>The retry attempt.</value>
		public int Count { get; }

		/// <summary>
		/// Gets the maximum retry attempts.
		/// </summary>
		/// <value>The maximum retry attempts.</value>
		public int MaxAttempts { get; }
	}
}
