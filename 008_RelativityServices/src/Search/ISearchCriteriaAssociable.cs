using System.ServiceModel;
namespace Relativity.Services.Search
{
	/// <summary>
	/// Provides an interface to compare the potential result size
	/// of a request with the classes used for search criteria.
	/// </summary>
	public interface ISearchCriteriaAssociable
	{
		/// <summary>The artifact type id.</summary>
		int ArtifactTypeID { get; set; }
		
		/// <summary>The collection of search criteria.</summary>
		CriteriaCollection SearchCriteria { get; set; }
	}
}
