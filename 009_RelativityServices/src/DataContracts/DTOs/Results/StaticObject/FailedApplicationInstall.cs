/*
 * Serializable pair that names a failed application install by its install id and application
 * name.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;

namespace Relativity.Services.DataContracts.DTOs.Results.StaticObject
{
	[DataContract]
	public class FailedApplicationInstall
	{
		[DataMember]
		public int ApplicationInstallID { get; set; }

		[DataMember]
		public string ApplicationName { get; set; }
	}
}
