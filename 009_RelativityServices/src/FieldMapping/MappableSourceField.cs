/*
 * Serializable description of a source field available for mapping, with its names, category, data
 * type, length and a MappedFields array.
 */
using System;
using System.Runtime.Serialization;

namespace Relativity.Services.FieldMapping
{
	[Serializable]
	public class MappableSourceField
	{
		[DataMember] public string Category { get; set; }
		[DataMember] public string SourceName { get; set; }
		[DataMember] public string FriendlyName { get; set; }
		[DataMember] public string Description { get; set; }
		[DataMember] public string DataType { get; set; }
		[DataMember] public string[] MappedFields { get; set; }
		[DataMember] public int Length { get; set; }
	}
}
