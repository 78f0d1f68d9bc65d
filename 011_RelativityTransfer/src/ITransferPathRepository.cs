namespace Relativity.Transfer
{
	using System.Collections.Generic;

	/// <summary>
	/// Stores the transfer paths of a request.
	/// </summary>
	internal interface ITransferPathRepository
	{
		long Count { get; }

		void Clear();

		void Delete(TransferPath path);

		void Delete(JobTransferPath jobPath);

		ICollection<TransferPath> SelectAll();

		TransferPath SelectByKey(string path);

		void Upsert(TransferPath path);
	}
}
