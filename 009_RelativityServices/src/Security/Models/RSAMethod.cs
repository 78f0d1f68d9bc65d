/*
 * Holds an RSA subject and an enabled flag for a login profile.
 */
namespace Relativity.Services.Security.Models
{
	public class RSAMethod
	{
		public string Subject { get; set; }
		public bool IsEnabled { get; set; }
	}
}
