namespace Relativity.Transfer
{
	/// <summary>
	/// The transfer clients known to the API.
	/// </summary>
	public enum WellKnownTransferClient
	{
		Unassigned,
		Http,
		Aspera
	}
}
