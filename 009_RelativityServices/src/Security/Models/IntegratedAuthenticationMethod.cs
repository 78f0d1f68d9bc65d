/*
 * Holds an account and an enabled flag for a login profile's integrated authentication.
 */
namespace Relativity.Services.Security.Models
{
	public class IntegratedAuthenticationMethod
	{
		public string Account { get; set; }
		public bool IsEnabled { get; set; }
	}
}
