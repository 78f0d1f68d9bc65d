/*
 * Models a folder listing of searches. A collection holds search container items and saved search
 * items, and each item carries a reference, a secured flag, its permissions and its parent
 * container. The two permission classes differ: saved search items cover adding, editing, securing
 * and deleting a search, while container items add folder actions alongside adding and editing
 * searches.
 */
using System.Collections.Generic;

namespace Relativity.Services.Search
{
	public class SearchContainerItemCollection
	{
		public SearchContainerItemCollection()
		{
			// Both lists start empty, so callers can add to them without a null check.
			SearchContainerItems = new List<SearchContainerItem>();
			SavedSearchContainerItems = new List<SavedSearchContainerItem>();
		}
		public List<SearchContainerItem> SearchContainerItems { get; set; }
		public List<SavedSearchContainerItem> SavedSearchContainerItems { get; set; }
	}

	public class SearchContainerItem
	{
		public SearchContainerRef SearchContainer { get; set; }
		public bool Secured { get; set; }
		public SearchContainerItemPermissions Permissions { get; set; }
		/// <summary>
		/// Nullable, so the value may be left unset instead of being forced to true or false.
		/// </summary>
		public bool? HasChildren { get; set; }
		public SearchContainerRef ParentContainer { get; set; }
	}

	public class SavedSearchContainerItem
	{
		public SavedSearchRef SavedSearch { get; set; }
		public bool Secured { get; set; }
		public SavedSearchContainerItemPermissions Permissions { get; set; }
		public bool Personal { get; set; }
		public SearchContainerRef ParentContainer { get; set; }
	}

	public class SavedSearchContainerItemPermissions
	{
		public bool AddSearch { get; set; }
		public bool EditSearch { get; set; }
		public bool SecureSearch { get; set; }
		public bool DeleteSearch { get; set; }
	}

	public class SearchContainerItemPermissions
	{
		public bool AddSearch { get; set; }
		public bool EditSearch { get; set; }
		public bool AddSearchFolder { get; set; }
		public bool EditSearchFolder { get; set; }
		public bool SecureSearchFolder { get; set; }
		public bool DeleteSearchFolder { get; set; }
	}
}
