using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Provides data for transfer request events.
	/// </summary>
	public class TransferRequestEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransferRequestEventArgs"/> class.
		/// </summary>
		/// <param name="request">
		/// The transfer request.
		/// </param>
		/// <param name="status">
		/// The status.
		/// </param>
		public TransferRequestEventArgs(ITransferRequest request, TransferRequestStatus status)
		{
			// Neither argument is checked, so Request may be null.
			this.Request = request;
			this.Status = status;
		}

		/// <summary>
		/// Gets the transfer request.
		/// </summary>
		public ITransferRequest Request { get; }

		/// <summary>
		/// Gets the transfer request status.
		/// </summary>
		public TransferRequestStatus Status { get; }
	}
}
