namespace Relativity.Services.Search
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;

	using Relativity.Kepler.Services;
	using Relativity.Services.DataContracts.DTOs;

	/// <summary>
	/// Provides CRUD functionality for Search Providers.
	/// </summary>
	[WebService("Search Provider Manager")]
	[ServiceAudience(Audience.Internal)]
	public interface ISearchProviderManager : IDisposable
	{
		/// <summary>
		/// Get all search providers endpoints which are search index html callbacks and active.
		/// </summary>
		/// <param name="workspaceId">The workspace artifact id.</param>
		/// <param name="artifactTypeId">The object type artifact id.</param>
		/// <param name="useAdvancedSearch">Whether or not the search is being performed from the advanced search page.</param>
		/// <returns>Search provider html callbacks that are enabled.</returns>
		Task<SearchProviderResultSet> GetActiveHtmlSearchProvidersAsync(int workspaceId, int artifactTypeId, bool useAdvancedSearch);

		/// <summary>
		/// Get all search providers endpoints which are search index html callbacks and active.
		/// </summary>
		/// <param name="workspaceId">The workspace artifact id.</param>
		/// <param name="artifactTypeId">The object type artifact id.</param>
		/// <param name="useAdvancedSearch">Whether or not the search is being performed from the advanced search page.</param>
		/// <param name="cancellationToken">Cancellation Token.</param>
		/// <returns>Search provider html callbacks that are enabled.</returns>
		Task<SearchProviderResultSet> GetActiveHtmlSearchProvidersAsync(int workspaceId, int artifactTypeId, bool useAdvancedSearch, CancellationToken cancellationToken);

		/// <summary>
		/// Get all search providers endpoints which are search index html callbacks and active.
		/// </summary>
		/// <param name="workspaceId">The workspace artifact id.</param>
		/// <param name="artifactTypeId">The object type artifact id.</param>
		/// <param name="useAdvancedSearch">Whether or not the search is being performed from the advanced search page.</param>
		/// <param name="progress">Progress report.</param>
		/// <returns>Search provider html callbacks that are enabled.</returns>
		Task<SearchProviderResultSet> GetActiveHtmlSearchProvidersAsync(int workspaceId, int artifactTypeId, bool useAdvancedSearch, IProgress<ProgressReport> progress);

		/// <summary>
		/// Get all search providers endpoints which are search index html callbacks and active.
		/// </summary>
		/// <param name="workspaceId">The workspace artifact id.</param>
		/// <param name="artifactTypeId">The object type artifact id.</param>
		/// <param name="useAdvancedSearch">Whether or not the search is being performed from the advanced search page.</param>
		/// <param name="cancellationToken">Cancellation Token.</param>
		/// <param name="progress">Progress report.</param>
		/// <returns>Search provider html callbacks that are enabled.</returns>
		Task<SearchProviderResultSet> GetActiveHtmlSearchProvidersAsync(int workspaceId, int artifactTypeId, bool useAdvancedSearch, CancellationToken cancellationToken, IProgress<ProgressReport> progress);
	}
}
