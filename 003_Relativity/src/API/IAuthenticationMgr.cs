namespace Relativity.API
{
	/// <summary>
	/// Authentication of the helper's user.
	/// </summary>
	public interface IAuthenticationMgr
	{
	}
}
