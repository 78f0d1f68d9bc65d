namespace Relativity.Transfer
{
	using System.Runtime.Caching;

	/// <summary>
	/// The cache shared by every transfer service in the process.
	/// </summary>
	internal static class TransferCache
	{
		public static MemoryCache Default { get; } = new MemoryCache("Relativity.Transfer");
	}
}
