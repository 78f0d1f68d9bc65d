using System;
using System.Collections.Generic;
using System.ServiceModel;
using Relativity.Kepler.Services;
using Relativity.Services;
using Relativity.Services.Field;

namespace Relativity.Services.Objects.Models
{
		/// <summary>
		/// Used as a response for retrieval of an object or objects.  Contains basic information about the object.
		/// </summary>
	public class RelativityObject : RelativityObjectRef
	{
			/// <summary>
			/// Initializes a new instance of the <see cref="RelativityObject" /> class.
			/// </summary>
		public RelativityObject() : base()
		{
		}
			/// <summary>
			/// Gets or sets the parent artifact ID.
			/// </summary>
		public Nullable<int> ParentArtifactID { get; set; }
			/// <summary>
			/// Gets or sets the collection of simple name-value pairs of fields.  It is a collection of simple name-value pairs of fields and their values
			/// </summary>
		public IEnumerable<FieldValuePair> FieldValuePairs { get; set; }
	}
}
