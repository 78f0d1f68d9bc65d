/*
 * A choice record with artifact id, full path, name and sort order, each marked DataMember so all
 * four go over the wire.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.ChoiceQuery
{
	using System.Runtime.Serialization;

	[DataContract]
	public class Choice
	{
		[DataMember]
		public int ArtifactID { get; set; }

		[DataMember]
		public string FullPath { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int Order { get; set; }
	}
}
