namespace Relativity.Services.ObjectQuery
{
	/// <summary>
	/// Represents the Object Query Search Provider Condition value object
	/// </summary>
	public class SearchProviderCondition
	{
		/// <summary>
		/// Gets or sets the SearchProviderArtifactId
		/// </summary>
		public int SearchProviderArtifactId { get; set; }

		/// <summary>
		/// Gets or sets the Input
		/// </summary>
		public string Input { get; set; }
	}
}
