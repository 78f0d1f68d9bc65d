namespace Relativity.Transfer
{
	/// <summary>
	/// A file share resource server of the platform.
	/// </summary>
	public sealed class FileShareResourceServer
	{
		public int ArtifactId { get; internal set; }

		public AsperaCredentials AsperaCredentials { get; internal set; }

		public bool CloudInstance { get; internal set; }

		public string Name { get; internal set; }

		public ResourceServerType ResourceServerType { get; internal set; }

		public string UncPath { get; internal set; }
	}
}
