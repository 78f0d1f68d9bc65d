namespace Relativity.API
{
	/// <summary>
	/// Whose rights a service proxy acts with: the user of the request (0) or the system account.
	/// </summary>
	public enum ExecutionIdentity
	{
		CurrentUser = 0,
		System = 1
	}
}
