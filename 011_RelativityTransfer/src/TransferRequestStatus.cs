namespace Relativity.Transfer
{
	/// <summary>
	/// The status published when a transfer request starts or ends.
	/// </summary>
	public enum TransferRequestStatus
	{
		Started,
		Ended,
		EndedMaxRetry,
		Canceled
	}
}
