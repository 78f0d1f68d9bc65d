/*
 * Four boolean flags named add, delete, edit and secure, used as the type of Folder.Permissions.
 */
namespace Relativity.Services.Folder
{
	public class Permission
	{
		public bool add { get; set; }

		public bool delete { get; set; }

		public bool edit { get; set; }

		public bool secure { get; set; }
	}
}
