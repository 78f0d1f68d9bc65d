#pragma warning disable 1591
namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Represents an abstract class for remote path resolvers.
	/// </summary>
	public abstract class RemotePathResolverBase : IRemotePathResolver
	{
		/// <summary>
		/// Gets the file system service.
		/// </summary>
		protected static IFileSystemService FileSystemService { get; } = ServiceObjectLocator.GetService<IFileSystemService>();

		/// <summary>
		/// Performs an operation on a path.
		/// </summary>
		protected abstract string OnResolvePath(string path);

		/// <inheritdoc />
		public virtual string ResolvePath(string path)
		{
			// Null and empty paths are rejected before the derived resolver runs, so OnResolvePath
			// implementations may assume a non-empty path.
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException("path");
			}

			return this.OnResolvePath(path);
		}
	}
}
