/*
 * Client certificate login setting: a name, a Subject string and an enabled flag.
 */
namespace Relativity.Services.Security.Models
{
	public class ClientCertificateMethod
	{
		public string Name { get; set; }
		public string Subject { get; set; }
		public bool IsEnabled { get; set; }
	}
}
