/*
 * Describes a provider type by name, protocol, description and enabled flag.
 */
namespace Relativity.Services.Security.Models
{
	public class AuthProviderType
	{
		public string Name { get; set; }
		public ProtocolType Type { get; set; }
		public string Description { get; set; }
		public bool IsEnabled { set; get; }
	}
}
