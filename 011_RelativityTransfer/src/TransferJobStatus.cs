namespace Relativity.Transfer
{
	/// <summary>
	/// The status of a transfer job.
	/// </summary>
	public enum TransferJobStatus
	{
		NotStarted,
		Created,
		Running,
		RetryPending,
		Retrying,
		Successful,
		Failed,
		Fatal,
		Canceled
	}
}
