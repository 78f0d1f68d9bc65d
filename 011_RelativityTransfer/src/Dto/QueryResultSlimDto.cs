/*
 * Slim query result: a total count plus object rows and field descriptors.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Relativity.Transfer.Dto
{
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	internal class QueryResultSlimDto
    {
		[JsonProperty(PropertyName = "TotalCount")]
		public int TotalCount { get; set; }

		[JsonProperty(PropertyName = "Objects")]
		public List<RelativityObjectSlimDto> Objects { get; set; }

		[JsonProperty(PropertyName = "Fields")]
		public List<FieldDto> Fields { get; set; }

		/// <summary>
		/// Lists start empty, so a response missing these keys still leaves them non-null.
		/// </summary>
		public QueryResultSlimDto()
		{
			Objects = new List<RelativityObjectSlimDto>();
			Fields = new List<FieldDto>();
		}
	}
}
