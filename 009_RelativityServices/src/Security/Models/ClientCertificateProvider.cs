/*
 * Client certificate provider settings, including whether it shows on the login page and with what
 * caption.
 */
namespace Relativity.Services.Security.Models
{
	public class ClientCertificateProvider
	{
		public string Name { get; set; }
		public string Description { get; set; }
		public bool IsEnabled { get; set; }
		public bool DisplayOnLoginPage { get; set; }
		public string Caption { get; set; }
	}
}
