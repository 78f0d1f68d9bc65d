/*
 * Field name strings shared by the search kinds; the three derived classes add no names of their
 * own and differ only as types.
 */
namespace Relativity.Services
{
	public abstract class SearchFieldNames : ArtifactFieldNames
	{
		public const string Name = "Name";
		public const string ArtifactTypeID = "ArtifactTypeID";

		/// <summary>
		/// 'Parent' refers to search folder or search container
		/// </summary>
		public const string SearchContainer = "ParentArtifactID";
		/// <summary>
		/// Several constants map to differently named fields: Owner to ObjectOwner, Includes to
		/// ViewByFamily, Scope to QueryType, RequiresManualRun to IsManualRun.
		/// </summary>
		public const string Owner = "ObjectOwner";
		public const string Includes = "ViewByFamily";		
		public const string Scope = "QueryType";
		public const string SearchFolders = "SearchFolders";
		public const string RequiresManualRun = "IsManualRun";
		public const string QueryHint = "QueryHint";

		// Rank related
		public const string SortByRank = "SortByRank";

		public const string RelativityApplication = "RelativityApplication";

		/// <summary>
		/// Protected constructor, paired with abstract, means instances exist only through the
		/// derived classes.
		/// </summary>
		protected SearchFieldNames()
		{
		}
	}

	#region Derived Search Field Names

	public class KeywordSearchFieldNames : SearchFieldNames
	{
		public KeywordSearchFieldNames()
		{
		}
	}

	public class dtSearchFieldNames : SearchFieldNames
	{
		public dtSearchFieldNames()
		{
		}
	}

	public class AnalyticsSearchFieldNames : SearchFieldNames
	{
		public AnalyticsSearchFieldNames()
		{
		}
	}

	#endregion
}
