/*
 * Named integrated authentication provider with an enabled flag, held by an authentication
 * profile.
 */
namespace Relativity.Services.Security.Models
{
	public class IntegratedAuthenticationProvider
	{
		public string Name { get; set; }
		public bool IsEnabled { get; set; }
	}
}
