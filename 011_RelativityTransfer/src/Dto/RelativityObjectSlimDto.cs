using Newtonsoft.Json;
using System.Collections.Generic;

namespace Relativity.Transfer.Dto
{
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	internal class RelativityObjectSlimDto
    {
		[JsonProperty(PropertyName = "ArtifactID")]
		public int ArtifactID { get; set; }

		/// <summary>
		/// The object of list corresponds to the total amount of fields for the given object type.
		/// The object type is representative of circumstance.
		/// The ordering of values is not guaranteed to be in the same order that individual properties were requested.
		/// </summary>
		[JsonProperty(PropertyName = "Values")]
		public List<object> Values { get; set; }

		/// <summary>
		/// Values starts as an empty list so it is never null on a new instance.
		/// </summary>
		public RelativityObjectSlimDto()
		{
			Values = new List<object>();
		}
	}
}
