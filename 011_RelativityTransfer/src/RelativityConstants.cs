namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Provides constants for managing Relativity integration.
	/// </summary>
	public static class RelativityConstants
	{
		/// <summary>
		/// Defines the minimum supported version of Relativity for this Transfer API.
		/// </summary>
		public static readonly Version MinSupportedVersion = new Version(9, 7, 0, 0);

		/// <summary>
		/// Defines the minium supported Relativity release name for this Transfer API.
		/// </summary>
		public static readonly string MinSupportedReleaseName = "Bluestem";
	}
}
