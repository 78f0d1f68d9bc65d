namespace Relativity.Transfer
{
	/// <summary>
	/// Reads transfer path records one at a time.
	/// </summary>
	public interface ITransferPathReader
	{
		bool Read();

		TransferPathRecord GetRecord();
	}
}
