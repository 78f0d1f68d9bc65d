namespace Relativity.Transfer {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Relativity.Transfer.Resources;

	/// <summary>
	/// Represents a Workspace in Relativity.
	/// </summary>
	public sealed class Workspace {

		/// <summary>
		/// The Relativity admin workspace's artifact id.
		/// </summary>
		public const int AdminWorkspaceId = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="Workspace"/> class.
		/// </summary>
		public Workspace() {
			// The default of 0 differs from AdminWorkspaceId (-1), so a new instance is never
			// treated as the admin workspace.
			this.ArtifactId = 0;
			this.DefaultFileShare = null;
			this.DefaultFileShareUncPath = null;
			this.DistributedSqlResourceServer = null;
			this.DownloadHandlerUrl = null;
			// Collections start empty rather than null so callers can enumerate them without
			// checks, while the reference properties start null until set.
			this.FileShareResourceServers = new List<FileShareResourceServer>();
			this.Guids = new List<Guid>();
			this.Name = null;
			this.PrimarySqlResourceServer = null;
			this.SqlResourceServers = new List<SqlResourceServer>();
		}

		/// <summary>
		/// Gets a value representing the admin workspace in Relativity.
		/// </summary>
		public static Workspace AdminWorkspace {
			get {
				// Each read builds a new instance, so changes made through internal setters never
				// carry over to later reads. The UNC path and download URL are empty strings
				// rather than null, Guids holds one Guid.Empty entry, and both SQL servers stay
				// null from the constructor.
				return new Workspace {
					ArtifactId = AdminWorkspaceId,
					DefaultFileShare = null,
					DefaultFileShareUncPath = string.Empty,
					DownloadHandlerUrl = string.Empty,
					FileShareResourceServers = new List<FileShareResourceServer>(),
					Guids = new List<Guid> { Guid.Empty },
					Name = CoreStrings.WorkspaceAdminName,
					SqlResourceServers = new List<SqlResourceServer>()
				};
			}
		}

		/// <summary>
		/// Gets the Relativity artifact id for the workspace.
		/// </summary>
		public int ArtifactId { get; internal set; }

		/// <summary>
		/// Gets the default file share for this workspace.
		/// </summary>
		public RelativityFileShare DefaultFileShare { get; internal set; }

		/// <summary>
		/// Gets the UNC path on the default file share for this workspace.
		/// </summary>
		public string DefaultFileShareUncPath { get; internal set; }

		/// <summary>
		/// Gets the absolute path to the file download handler for Relativity.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings", Justification = "The actual value is not a URL.")]
		public string DownloadHandlerUrl { get; internal set; }

		/// <summary>
		/// Gets the file share resource servers for this workspace.
		/// </summary>
		public IReadOnlyList<FileShareResourceServer> FileShareResourceServers { get; internal set; }

		/// <summary>
		/// Gets a value representing the unique identifiers of the workspace.
		/// </summary>
		public IReadOnlyList<Guid> Guids { get; internal set; }

		/// <summary>
		/// Gets the name of the workspace.
		/// </summary>
		public string Name { get; internal set; }

		/// <summary>
		/// Gets the primary SQL resource server for this workspace.
		/// </summary>
		public SqlResourceServer PrimarySqlResourceServer { get; internal set; }

		/// <summary>
		/// Gets the distributed SQL resource server for this workspace.
		/// </summary>
		public SqlResourceServer DistributedSqlResourceServer { get; internal set; }

		/// <summary>
		/// Gets the SQL resource servers for this workspace.
		/// </summary>
		public IReadOnlyList<SqlResourceServer> SqlResourceServers { get; internal set; }

		/// <summary>
		/// Determines if a workspace object is the admin workspace.
		/// </summary>
		/// <param name="workspace">The workspace to check.</param>
		/// <returns>True, when <see cref="Workspace.ArtifactId"/> equals <see cref="Workspace.AdminWorkspaceId"/>; otherwise, false.</returns>
		public static bool IsAdminWorkspace(Workspace workspace) {
			// A null workspace throws instead of returning false.
			if (workspace == null) {
				throw new ArgumentNullException(nameof(workspace));
			}

			// Only ArtifactId decides the result, so any instance with ArtifactId -1 counts as
			// admin whatever its Name or Guids.
			return IsAdminWorkspace(workspace.ArtifactId);
		}

		/// <summary>
		/// Determines if a workspace artifact id is the admin workspace.
		/// </summary>
		/// <param name="workspaceId">The artifact id of the workspace to check.</param>
		/// <returns>True, when <paramref name="workspaceId"/> equals <see cref="Workspace.AdminWorkspaceId"/>; otherwise, false.</returns>
		public static bool IsAdminWorkspace(int workspaceId) {
			// Only -1 matches, so 0 and any positive id return false.
			return workspaceId == AdminWorkspaceId;
		}
	}
}
