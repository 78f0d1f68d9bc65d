/*
 * Permissions for an item list page: a permission set of nullable flags for each of five object
 * types, followed by plain bool capability flags.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using Relativity.Services.DataContracts.DTOs.ItemListView;

namespace Relativity.Services.ItemListView
{
	[DataContract]
	public class PermissionResultSet
	{
		/// <summary>
		/// Each set holds nullable View, Edit, Delete, Secure and Add flags, so a missing value
		/// stays distinct from false.
		/// </summary>
		[DataMember]
		public PermissionSetForObjectType Search { get; set; }

		[DataMember]
		public PermissionSetForObjectType PivotProfile { get; set; }

		[DataMember]
		public PermissionSetForObjectType Dashboard { get; set; }
		
		[DataMember]
		public PermissionSetForObjectType View { get; set; }

		[DataMember]
		public PermissionSetForObjectType RelativityApplication { get; set; }

		/// <summary>
		/// Overall Xps-Based Permissions
		/// </summary>
		[DataMember]
		public bool CanViewFolders { get; set; }
		/// <summary>
		/// Unlike the permission sets above, these flags are non-nullable and are false in a new
		/// instance until set.
		/// </summary>
		[DataMember]
		public bool CanViewFieldTree { get; set; }
		[DataMember]
		public bool CanViewSavedSearches { get; set; }
		[DataMember]
		public bool CanViewClusters { get; set; }
		[DataMember]
		public bool CanCreateNewInstanceOfActiveType { get; set; }
		[DataMember]
		public bool CanUsePivot { get; set; }
		[DataMember]
		public bool CanExportDashboard { get; set; }
		[DataMember]
		public bool CanUseSampling { get; set; }
		[DataMember]
		public bool CanUseAgentOperations { get; set; }
		[DataMember]
		public bool CanManageRelativityApplications { get; set; }
    }
}
