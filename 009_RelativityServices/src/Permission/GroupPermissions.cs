namespace Relativity.Services.Permission
{
	/// <summary>
	/// Specialized permissions of a group, read and written by the permission manager.
	/// </summary>
	public class GroupPermissions
	{
	}
}
