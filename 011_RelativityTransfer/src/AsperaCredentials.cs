namespace Relativity.Transfer
{
	/// <summary>
	/// Provides a holder for transfer and node crededentials.
	/// </summary>
	public sealed class AsperaCredentials
	{
		/// <summary>
		/// Neither credential is checked for null; both are stored as given.
		/// </summary>
		public AsperaCredentials(AsperaCredential transfer, AsperaCredential node)
		{
			this.TransferCredential = transfer;
			this.NodeCredential = node;
		}

		public AsperaCredential TransferCredential { get; }

		public AsperaCredential NodeCredential { get; }
	}
}
