/*
 * Named ActiveDirectory provider with an enabled flag, held by an authentication profile.
 */
namespace Relativity.Services.Security.Models
{
	public class ActiveDirectoryProvider
	{
		public string Name { get; set; }
		public bool IsEnabled { get; set; }
	}
}
