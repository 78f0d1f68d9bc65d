using System.Collections.Generic;

namespace Relativity.Services.Search
{
	/// <summary>
	/// View permission and field names for a view linked to a saved search.
	/// </summary>
	public class AdvancedSearchViewInfo
	{
		/// <summary>
		/// Gets or sets value indicating whether the user has permissions to a view artifact that is linked to a saved search arifact.
		/// </summary>
		public bool HasViewPermission
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the view field names associated with the user selected view artifact that is linked to a saved search artifact.
		/// </summary>
		public List<string> FieldNames
		{
			// Not initialised here, so it may be null when no view fields were set.
			get;
			set;
		}
	}
}
