namespace Relativity.Transfer
{
	/// <summary>
	/// The overall status of a transfer.
	/// </summary>
	public enum TransferStatus
	{
		NotStarted,
		Successful,
		Failed,
		Fatal,
		Canceled
	}
}
