/*
 * Holds a SQL resource server's ID, BCP path, name, type and version for JSON exchange.
 */
using Newtonsoft.Json;

namespace Relativity.Transfer.Dto
{
	internal class SqlResourceServerDto
	{
		public SqlResourceServerDto()
		{
			ArtifactId = 0;
			BcpPath = null;
			Name = null;
			ServerType = null;
			Version = null;
		}

		[JsonProperty(PropertyName = "ArtifactID")]
		public int ArtifactId { get; set; }

		/// <summary>
		/// BcpPath and ServerType are omitted when null while Name and Version are always written,
		/// so a fresh instance yields {"ArtifactID":0,"Name":null,"Version":null}.
		/// </summary>
		[JsonProperty(PropertyName = "BCPPath", NullValueHandling = NullValueHandling.Ignore)]
		public string BcpPath { get; set; }

		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "ServerType", NullValueHandling = NullValueHandling.Ignore)]
		public ResourceServerTypeRefDto ServerType { get; set; }

		[JsonProperty(PropertyName = "Version")]
		public string Version { get; set; }
	}
}
