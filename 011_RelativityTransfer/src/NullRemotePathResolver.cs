/*
 * Returns the given path unchanged, including null.
 */
namespace Relativity.Transfer
{
	public class NullRemotePathResolver : IRemotePathResolver
	{
		public string ResolvePath(string path)
		{
			return path;
		}
	}
}
