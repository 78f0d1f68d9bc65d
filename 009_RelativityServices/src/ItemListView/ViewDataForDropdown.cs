/*
 * Minimal view record for a dropdown: the name, the artifact id and a permission set of nullable
 * flags.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Relativity.Services.DataContracts.DTOs.ItemListView;

namespace Relativity.Services.ItemListView
{
	[DataContract]
	public class ViewDataForDropdown
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int ArtifactId { get; set; }

		[DataMember]
		public PermissionSetForObjectType Permissions { get; set; }
    }
}
