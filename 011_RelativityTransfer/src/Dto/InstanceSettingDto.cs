/*
 * Describes an instance setting as JSON, identified by ArtifactId and carrying section, name,
 * machine, value, initial value and description strings.
 */
using Newtonsoft.Json;

namespace Relativity.Transfer.Dto
{
	internal class InstanceSettingDto
	{
		public InstanceSettingDto()
		{
			// Every string starts null and, being marked to ignore nulls, is left out of output; a
			// fresh instance therefore serializes as {"ArtifactID":0}.
			ArtifactId = 0;
			Description = null;
			InitialValue = null;
			Machine = null;
			Name = null;
			Section = null;
			Value = null;
		}

		/// <summary>
		/// ArtifactID has no null handling and is always written, as 0 when unset.
		/// </summary>
		[JsonProperty(PropertyName = "ArtifactID")]
		public int ArtifactId { get; set; }

		[JsonProperty(PropertyName = "Description", NullValueHandling = NullValueHandling.Ignore)]
		public string Description { get; set; }

		[JsonProperty(PropertyName = "InitialValue", NullValueHandling = NullValueHandling.Ignore)]
		public string InitialValue { get; set; }

		[JsonProperty(PropertyName = "Machine", NullValueHandling = NullValueHandling.Ignore)]
		public string Machine { get; set; }

		[JsonProperty(PropertyName = "Name", NullValueHandling = NullValueHandling.Ignore)]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "Section", NullValueHandling = NullValueHandling.Ignore)]
		public string Section { get; set; }

		[JsonProperty(PropertyName = "Value", NullValueHandling = NullValueHandling.Ignore)]
		public string Value { get; set; }
	}
}
