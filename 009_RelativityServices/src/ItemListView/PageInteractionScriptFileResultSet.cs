using System.Collections.Generic;
using System.Runtime.Serialization;
using Relativity.Services.DataContracts.DTOs.EventHandler;

namespace Relativity.Services.ItemListView
{
	/// <summary>
	/// Script file result set.
	/// </summary>
	[DataContract]
	public class PageInteractionScriptFileResultSet
	{
		/// <summary>
		/// Gets or sets script files.
		/// </summary>
		[DataMember]
		public List<PageInteractionScriptFile> ScriptFiles { get; set; }
	}
}
