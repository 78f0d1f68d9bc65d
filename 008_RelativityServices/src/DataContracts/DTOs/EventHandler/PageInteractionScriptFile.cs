using System;

namespace Relativity.Services.DataContracts.DTOs.EventHandler
{
		/// <summary>
		/// For transferring the request between the client and server to execute PageInteraction.Import()
		/// </summary>
	public class PageInteractionScriptFile
	{
			/// <summary>
			/// The name of the script file to be imported.
			/// </summary>
		public string FileName { get; set; }

			/// <summary>
			/// The app guid for which to import the page interaction script into.
			/// </summary>
		public Guid AppGuid { get; set; }

			/// <summary>
			/// The version of the target app into which to import the page interaction script.
			/// </summary>
		public string Version { get; set; }
	}
}
