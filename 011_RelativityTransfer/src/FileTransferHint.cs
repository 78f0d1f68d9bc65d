namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the kind of files being transferred.
	/// </summary>
	public enum FileTransferHint
	{
		/// <summary>
		/// Natives is pinned to zero, so it is the default value of the enum.
		/// </summary>
		Natives = 0,
		BulkLoad
	}
}
