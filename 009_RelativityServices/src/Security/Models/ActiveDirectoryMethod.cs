/*
 * Holds an account and an enabled flag for a login profile's ActiveDirectory method.
 */
namespace Relativity.Services.Security.Models
{
	public class ActiveDirectoryMethod
	{
		public string Account { get; set; }
		public bool IsEnabled { get; set; }
	}
}
