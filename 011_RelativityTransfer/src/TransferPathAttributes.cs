namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// The attributes of a transfer path.
	/// </summary>
	[Flags]
	public enum TransferPathAttributes
	{
		None = 0,
		File = 1,
		Directory = 2,
		Empty = 4
	}
}
