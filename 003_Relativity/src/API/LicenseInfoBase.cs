namespace Relativity.API
{
	/// <summary>
	/// Base of the licence types ILicenseMgr.GetLicense returns.
	/// </summary>
	public class LicenseInfoBase
	{
	}
}
