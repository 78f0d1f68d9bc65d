namespace Relativity.Transfer.Aspera
{
	/// <summary>
	///     Describes ascp release versions.
	/// </summary>
	public enum AscpVersion
	{
		/// <summary>
		///     Stable release of ascp.
		/// </summary>
		Stable = 1,

		/// <summary>
		///     Experimental release of ascp.
		/// </summary>
		Experimental = 2
	}
}
