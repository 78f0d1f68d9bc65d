namespace Relativity.Services.Workspace
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Class that identifies a workspace.
	/// </summary>
	public class WorkspaceRef
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="WorkspaceRef"/> class.
		/// </summary>
		public WorkspaceRef()
		{
			// Guids starts as an empty list, so callers can add to it without a null check.
			this.Guids = new List<Guid>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkspaceRef"/> class.
		/// </summary>
		/// <param name="artifactID">Unique workspace identifier.</param>
		public WorkspaceRef(int artifactID)
		{
			this.Guids = new List<Guid>();
			this.ArtifactID = artifactID;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WorkspaceRef" /> class.
		/// </summary>
		/// <param name="guids">Unique workspace identifier.</param>
		public WorkspaceRef(List<Guid> guids)
		{
			// A null argument becomes an empty list, so Guids is never null after construction.
			this.Guids = guids ?? new List<Guid>();
		}

		/// <summary>
		/// Gets or sets the unique workspace guids
		/// </summary>
		public List<Guid> Guids { get; set; }

		/// <summary>
		/// Gets or sets the artifact identifier.
		/// </summary>
		public int ArtifactID { get; set; }

		/// <summary>
		/// Gets or sets the workspace name
		/// </summary>
		public string Name { get; set; }
	}
}
