namespace Relativity.Transfer
{
	/// <summary>
	/// The direction of a transfer.
	/// </summary>
	public enum TransferDirection
	{
		None,
		NotSpecified = None,
		Upload,
		Push = Upload,
		Download,
		Pull = Download
	}
}
