using System.Linq;
using System.ServiceModel;
using Relativity.Services;
using Relativity.Services.Exceptions;

namespace Relativity.Services.Batching
{
		/// <summary>
		/// This helper structure is utilized when passing fields in previous properties. 
		/// It differs from FieldRef in that it has basic field security information and returns the underlying name 
		/// </summary>
	public class SecurableField : Relativity.Services.Field.FieldRef
	{
			/// <summary>
			/// Gets or sets a boolean value indicating if the Artifact is accessible to the current user
			/// </summary>
		public bool IsSecured { get; set; }
	}
}
