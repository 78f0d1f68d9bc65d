namespace Relativity.Transfer
{
	/// <summary>
	/// The status of a single transfer path. The HTTP client writes the same states under other
	/// names (Queued, Completed, Cancelled, Pending): they are aliases, so the core reads them.
	/// </summary>
	public enum TransferPathStatus
	{
		None,
		Queued = None,
		Started,
		Successful,
		Completed = Successful,
		Skipped,
		Canceled,
		Cancelled = Canceled,
		Failed,
		Fatal,
		FileNotFound,
		PermissionsError,
		Pending = PermissionsError,
		BadPathError
	}
}
