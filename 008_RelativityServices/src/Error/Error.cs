/*
 * Models an error record: ErrorRef holds the artifact ID and message, and Error adds the full
 * text, server, source, URL, reproduction steps, workspace, notification choice and timestamp.
 */
using System;
using Relativity.Services.Workspace;

namespace Relativity.Services.Error
{
	public class Error : ErrorRef
	{
		public Error()
			: base()
		{
			// Workspace starts as an empty WorkspaceRef rather than null.
			this.Workspace = new WorkspaceRef();
		}

		public string FullError { get; set; }

		public string Server { get; set; }

		public string Source { get; set; }

		public string URL { get; set; }

		public string StepsToReproduce { get; set; }
		public WorkspaceRef Workspace { get; set; }
		/// <summary>
		/// Nullable, so a caller can leave the notification choice unset.
		/// </summary>
		public bool? SendNotification { get; set; }
		public System.DateTime TimeStamp { get; set; }
	}

	public class ErrorRef
	{
		public ErrorRef()
		{
		}

		public ErrorRef(int artifactID)
		{
			ArtifactID = artifactID;
		}

		public int ArtifactID
		{
			get;
			set;
		}

		public string Message
		{
			get;
			set;
		}
    }
}
