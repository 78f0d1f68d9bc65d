namespace Relativity.Services.Search
{
	/// <summary>
	/// Contains details about the access status for a Saved Search artifact.
	/// </summary>
	public class SearchAccessStatus
	{
		/// <summary>
		/// Gets or sets flag indicating whether the Saved Search exists.
		/// </summary>
		public bool Exists { get; set; }

		/// <summary>
		/// Gets or sets flag indicating whether the user has permission to view the Saved Search.
		/// </summary>
		public bool CanView { get; set; }

		/// <summary>
		/// Gets or sets flag indicating whether the user has permission to access the Saved Search's 
		/// search provider.
		/// </summary>
		public bool CanAccessSearchProvider { get; set; }

		/// <summary>
		/// Gets or sets flag indicating whether the user has permission to view the Saved Search's criteria
		/// fields.
		/// </summary>
		public bool CanViewCriteriaFields { get; set; }
	}
}
