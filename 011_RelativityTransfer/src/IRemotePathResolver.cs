namespace Relativity.Transfer
{
	/// <summary>
	/// Provides functionality enabling customizable resolution of path values used for interacting with Relativity Server.
	/// </summary>
	public interface IRemotePathResolver
	{
		/// <summary>
		/// Resolves a path for use when interacting with Relativity Server. This enables a consumer to reformat the path
		/// value to match requirements and configurations outside of Relativity's standard setups.
		/// </summary>
		/// <param name="path">Path to resolve for usage within Relativity Server.</param>
		/// <returns>The resolved remote path value.</returns>
		string ResolvePath(string path);
	}
}
