using System.ServiceModel;
using Relativity.Services.RelativityApplication;

namespace Relativity.Services.Search
{
	/// <summary>
	///    An interface to associate a search condition with an object.
	/// </summary>
	public interface ISavedSearch : IRelativityApplicationAssociable
	{
		/// <summary>The collection of search criteria.</summary>
		CriteriaCollection SearchCriteria { get; set; }
	}
}
