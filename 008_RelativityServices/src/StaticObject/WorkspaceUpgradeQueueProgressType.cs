namespace Relativity.Services.StaticObject
{
	/// <summary>
	/// Indicates the workspace upgrade in progress type.
	/// </summary>
	public enum WorkspaceUpgradeQueueProgressType
	{
		/// <summary>
		/// Workspace uapgrade is still in progress.
		/// </summary>
		InProgress = 1,
		/// <summary>
		/// Workspace is upgraded currently alone with queued jobs.
		/// </summary>
		Complete = 2,

		/// <summary>
		/// The workspace job for desnoh queueing failed.
		/// </summary>
		Failed = 3,
		/// <summary>
		/// Denotes no jobs in progress.
		/// </summary>
		NoProgress = 4
	}
}
