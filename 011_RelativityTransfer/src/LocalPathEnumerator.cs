/*
 * Implements the base class's search hooks for paths the process can open directly: each hook
 * calls the file system service synchronously and wraps its result in a completed task, so the
 * work runs on the calling thread before the task is returned.
 */
namespace Relativity.Transfer
{
	using System.Collections.Generic;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Searches paths on the local file system (or a share the process can reach).
	/// </summary>
	internal class LocalPathEnumerator : PathEnumeratorBase
	{
		public LocalPathEnumerator(ITransferLog log, IPathValidationProvider pathValidationProvider, IFileSystemService fileSystemService)
			: base(log, pathValidationProvider, fileSystemService)
		{
		}

		/// <summary>
		/// Local paths need no setup, so initialization ignores the context and returns an already
		/// completed task.
		/// </summary>
		protected override Task OnInitializeAsync(PathEnumeratorContext context, CancellationToken token) => Task.FromResult(0);

		protected override Task<bool> OnCheckFileExistsAsync(string path, CancellationToken token) =>
			Task.FromResult(this.FileSystemService.FileExists(path));

		protected override Task<bool> OnCheckFolderExistsAsync(string path, CancellationToken token) =>
			Task.FromResult(this.FileSystemService.DirectoryExists(path));

		protected override Task<bool> OnCheckIsEmptyAsync(string path, CancellationToken token) =>
			Task.FromResult(this.FileSystemService.IsDirectoryEmpty(path));

		/// <summary>
		/// Neither enumeration hook reads the context; the service's sequence is handed back
		/// unchanged, so if it is lazy, the files are read only when the caller iterates it.
		/// </summary>
		protected override Task<IEnumerable<FileItem>> OnEnumerateFilesAsync(string path, PathEnumeratorContext context, CancellationToken token) =>
			Task.FromResult(this.FileSystemService.EnumerateFiles(path));

		protected override Task<IEnumerable<FolderItem>> OnEnumerateFoldersAsync(string path, PathEnumeratorContext context, CancellationToken token) =>
			Task.FromResult(this.FileSystemService.EnumerateDirectories(path));

		protected override Task<FileItem> OnGetFileItemAsync(string path, CancellationToken token) =>
			Task.FromResult(this.FileSystemService.GetFileItem(path));

		protected override Task<FolderItem> OnGetFolderItemAsync(string path, CancellationToken token) =>
			Task.FromResult(this.FileSystemService.GetFolderItem(path));
	}
}
