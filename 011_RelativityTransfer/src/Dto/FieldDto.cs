/*
 * Maps a JSON object carrying an ArtifactID and Name; opt-in mode serializes only attributed
 * properties.
 */
using Newtonsoft.Json;

namespace Relativity.Transfer.Dto
{
	 
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	internal class FieldDto
    {
		[JsonProperty(PropertyName = "ArtifactID")]
		public int ArtifactID { get; set; }

		[JsonProperty(PropertyName = "Name")]
		public string Name { get; set; }
    }
}
