namespace Relativity.Transfer
{
	/// <summary>
	/// The status of a single transfer path.
	/// </summary>
	public enum TransferPathStatus
	{
		None,
		Started,
		Successful,
		Skipped,
		Canceled,
		Failed,
		Fatal,
		FileNotFound,
		PermissionsError,
		BadPathError
	}
}
