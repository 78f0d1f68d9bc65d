namespace Relativity.Services.Search
{
	/// <summary>
	/// Contains details about a search provider installed on a particular Relativity instance.
	/// </summary>
	public class SearchProvider
	{
		/// <summary>
		/// Gets or sets the artifact id of the search provider result.
		/// </summary>
		public int ArtifactId { get; set; }

		/// <summary>
		/// Gets or sets the name of the search provider.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets Id to be used by the client to request markup by id.
		/// </summary>
		public string MarkupId { get; set; }

		/// <summary>
		/// Gets or sets Id to be used by the client to request markup by id when
		/// using Basic Search screen.
		/// </summary>
		public string BasicSearchMarkupId { get; set; }

		/// <summary>
		/// Gets or sets the type of the search provider result.
		/// </summary>
		public string Type { get; set; }
	}

	/// <summary>
	/// Contains search provider markup for a particular search provider.
	/// </summary>
	public class SearchProviderMarkup
	{
		/// <summary>
		/// Gets or sets the markup's Id.
		/// </summary>
		public string Id { get; set; }

		/// <summary>
		/// Gets or sets the markup.
		/// </summary>
		public string Markup { get; set; }
	}
}
