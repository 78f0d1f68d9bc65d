/*
 * Holds a file share server's ID, name, type and UNC path for JSON; the constructor zeroes the ID
 * and nulls the strings.
 */
using Newtonsoft.Json;

// ReSharper disable once CheckNamespace
namespace Relativity.Transfer.Dto
{
	internal class FileShareResourceServerDto
	{
		public FileShareResourceServerDto()
		{
			ArtifactId = 0;
			Name = null;
			UncPath = null;
		}

		[JsonProperty(PropertyName = "ArtifactID")]
		public int ArtifactId { get; set; }

		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }

		/// <summary>
		/// ServerType and UncPath are omitted on write when null, so a fresh instance yields
		/// {"ArtifactID":0,"Name":null}.
		/// </summary>
		[JsonProperty(PropertyName = "ServerType", NullValueHandling = NullValueHandling.Ignore)]
		public ResourceServerTypeRefDto ServerType { get; set; }

		[JsonProperty(PropertyName = "UNCPath", NullValueHandling = NullValueHandling.Ignore)]
		public string UncPath { get; set; }
	}
}
