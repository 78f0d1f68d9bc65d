/*
 * Serializable rule that names an object type by name and by id, gives an action as a string, and
 * holds the artifact type id of the parent object.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Relativity.Services.DataContracts.DTOs.ItemListView;

namespace Relativity.Services.ItemListView
{
	[DataContract]
	public class ObjectRule
	{
		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public int TypeId { get; set; }

		[DataMember]
		public string Action { get; set; }

		[DataMember]
		public int ParentObjectArtifactTypeId { get; set; }
	}
}
