/*
 * Extends FieldRef with a serialized field type, so receivers get the field's kind with its
 * reference.
 */
namespace Relativity.Services.Field
{
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents the FieldMetadata
	/// </summary>
	[DataContract]
	public class FieldMetadata : FieldRef
	{
		[DataMember]
       	public Relativity.Services.FieldType FieldType 
		{ 
			get; 
			set; 
		}
    }
}
