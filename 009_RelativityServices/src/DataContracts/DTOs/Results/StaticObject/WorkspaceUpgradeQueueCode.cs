/*
 * Serializable id and name pair for workspace upgrade queue entries.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.DataContracts.DTOs.Results.StaticObject
{
	[DataContract]
	public class WorkspaceUpgradeQueueCode
	{
		/// <summary>
		/// Typed object, so readers must check the value's runtime type.
		/// </summary>
		[DataMember]
		public object Id { get; set; }

		[DataMember]
		public string Name { get; set; }
	}
}
