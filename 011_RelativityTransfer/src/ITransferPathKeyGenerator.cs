namespace Relativity.Transfer
{
	/// <summary>
	/// Creates the key a transfer path is stored under.
	/// </summary>
	public interface ITransferPathKeyGenerator
	{
		long GetKey(string path);

		long GetKey(TransferPath path);
	}
}
