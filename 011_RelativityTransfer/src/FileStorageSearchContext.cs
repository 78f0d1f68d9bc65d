namespace Relativity.Transfer
{
	/// <summary>
	/// What a file storage search is limited to: a workspace, a resource server or a resource pool, by id, name or condition.
	/// </summary>
	public sealed class FileStorageSearchContext
	{
		/// <summary>
		/// A context that limits nothing.
		/// </summary>
		public static FileStorageSearchContext Empty => new FileStorageSearchContext();

		public string ResourcePoolCondition { get; set; }

		public string ResourcePoolName { get; set; }

		public string ResourceServerCondition { get; set; }

		public int? ResourceServerId { get; set; }

		public string WorkspaceCondition { get; set; }

		public int WorkspaceId { get; set; }
	}
}
