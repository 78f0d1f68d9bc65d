namespace Relativity.Transfer
{
	/// <summary>
	/// The metadata a transfer client is exported with.
	/// </summary>
	public interface ITransferClientMetadata
	{
		TransferClientAttributes Attributes { get; }

		WellKnownTransferClient Client { get; }

		string Company { get; }

		string Copyright { get; }

		string Description { get; }

		string DisplayName { get; }

		string Id { get; }

		string Name { get; }

		string Version { get; }
	}
}
