namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// The abilities of a transfer client.
	/// </summary>
	[Flags]
	public enum TransferClientAttributes
	{
		None = 0,
		UploadSupported = 1,
		DownloadSupported = 2
	}
}
