namespace Relativity.Services.Security.Models
{
	using System.ComponentModel;

	/// <summary>
	/// Enumeration for two-factor authentication modes.
	/// </summary>
	public enum TwoFactorMode
	{
		/// <summary>
		/// No 2-factor authentication
		/// </summary>
		[Description("None")]
		None,

		/// <summary>
		/// 2-factor authentication is possible at any time
		/// </summary>
		[Description("Always")]
		Always,

		/// <summary>
		/// 2-factor authentication is enforced outside trusted IP addresses
		/// </summary>
		[Description("Outside Trusted IPs")]
		OutsideResistrectedIPs
	}
}
