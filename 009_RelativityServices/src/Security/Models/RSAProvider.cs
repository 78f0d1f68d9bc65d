/*
 * Named RSA provider with an enabled flag, held by an authentication profile.
 */
namespace Relativity.Services.Security.Models
{
	public class RSAProvider
	{
		public string Name { get; set; }
		public bool IsEnabled { get; set; }
	}
}
