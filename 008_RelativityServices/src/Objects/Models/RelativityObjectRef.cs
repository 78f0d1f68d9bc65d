using System;
using System.Collections.Generic;
using Relativity.Services.Field;
using Relativity.Services.ObjectType;
using Relativity.Services.ObjectTypeReference;
using Relativity.Services;

namespace Relativity.Services.Objects.Models
{
			/// <summary>
			/// Used as a reference to an RDO descendant type object. Contains basic information about the object.
			/// </summary>
	public class RelativityObjectRef
	{
			/// <summary>
			/// Gets or sets the artifact ID.
			/// </summary>
		public int ArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the display text.
			/// </summary>
		public string DisplayText { get; set; }
			/// <summary>
			/// Gets or sets the collection of globally unique identifiers (GUIDs).
			/// </summary>
		public IEnumerable<Guid> Guids { get; set; }
			/// <summary>
			/// Gets or sets the object type reference for this object.
			/// </summary>
		public ObjectTypeReference.ObjectTypeRef ObjectTypeRef { get; set; }
	}
}
