namespace Relativity.Transfer
{
	/// <summary>
	/// The package libraries known to the API.
	/// </summary>
	public enum WellKnownPackageLibrary
	{
		Unassigned
	}
}
