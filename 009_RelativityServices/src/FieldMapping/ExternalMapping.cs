/*
 * Serializable record that pairs an external source field with a Relativity field and carries the
 * target field's identity, type, encoding and length settings.
 */
using System;
using System.Runtime.Serialization;

namespace Relativity.Services.FieldMapping
{
	[Serializable]
	public class ExternalMapping
	{
		[DataMember] public int MappingId { get; set; }
		/// <summary>
		/// The field can be identified by either the nullable artifact ID or the nullable GUID, and
		/// either one may be absent.
		/// </summary>
		[DataMember] public int? FieldArtifactId { get; set; }
		[DataMember] public Guid? FieldGuid { get; set; }
		[DataMember] public string RelativityFieldName { get; set; }
		[DataMember] public int FieldTypeId { get; set; }
		[DataMember] public bool EnableDataGrid { get; set; }
		[DataMember] public string ExternalFieldName { get; set; }
		[DataMember] public string ExternalFieldSource { get; set; }
		[DataMember] public string FriendlyName { get; set; }
		[DataMember] public bool UseUnicodeEncoding { get; set; }
		/// <summary>
		/// Both lengths are nullable, so null means that no length was supplied.
		/// </summary>
		[DataMember] public int? CatalogLength { get; set; }
		[DataMember] public int? CurrentLength { get; set; }
		[DataMember] public int ObjectType { get; set; }
		[DataMember] public bool IsArtifactBaseField { get; set; }
		[DataMember] public int FieldCategory { get; set; }
		[DataMember] public int? AssociativeArtifactTypeID { get; set; }
	}
}
