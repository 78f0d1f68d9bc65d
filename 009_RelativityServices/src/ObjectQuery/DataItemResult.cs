/*
 * One artifact from a query result: its id and guids, text identifier, type id, type guids and
 * type name, parent id, workspace id, and an array of field values.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.ObjectQuery
{
	[DataContract]
	public class DataItemResult
	{
		[DataMember]
		public int ArtifactId { get; set; }

		[DataMember]
		public Guid[] ArtifactGuids { get; set; }

		[DataMember]
		public string TextIdentifier { get; set; }

		[DataMember]
		public int ArtifactTypeId { get; set; }

		[DataMember]
		public Guid[] ArtifactTypeGuids { get; set; }

		[DataMember]
		public string ArtifactTypeName { get; set; }

		[DataMember]
		public int ParentArtifactId { get; set; }

		[DataMember]
		public int WorkspaceId { get; set; }

		[DataMember]
		public DataItemFieldResult[] Fields { get; set; }
	}
}
