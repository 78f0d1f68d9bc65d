using System.Collections.Generic;
using System.ServiceModel;
namespace Relativity.Services
{
	/// <summary>
	/// Provides an interface to compare the potential result size 
	/// of a request with the classes used for sorting.
	/// </summary>
	public interface ISortAssociable
	{
		/// <summary>The artifact type id.</summary>
		int ArtifactTypeID { get; set; }
		
		/// <summary>The collection of sorts.</summary>
		List<Sort> Sorts { get; set; }
	}
}
