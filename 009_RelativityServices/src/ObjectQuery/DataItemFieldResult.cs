/*
 * One field value of a query result item. Value is typed object, so its runtime type varies, and
 * FieldType gives the kind as a string.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.ObjectQuery
{
	[DataContract]
	public class DataItemFieldResult
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public object Value { get; set; }

		[DataMember]
		public int ArtifactId { get; set; }

		[DataMember]
		public Guid[] ArtifactGuids { get; set; }

		[DataMember]
		public string FieldType { get; set; }
	}
}
