namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using Relativity.Transfer.Resources;

	/// <summary>
	/// Represents a file system implementation for local and UNC (network mapped)
	/// path based operations.
	/// </summary>
	public class FileSystemService : IFileSystemService
	{
		#region Fields
		/// <summary>
		/// Holds Path.DirectorySeparatorChar as a string; it is set in the static constructor so
		/// the type can use it before any instance exists.
		/// </summary>
		private static readonly string DirectorySeparatorString;

		/// <summary>
		/// Holds Path.AltDirectorySeparatorChar, so a path that ends in a forward slash also counts
		/// as having a trailing separator.
		/// </summary>
		private static readonly string AltDirectorySeparatorString;
		#endregion Fields

		#region Methods
		/// <summary> Returns a value that confirms the path is represented by a trailing back slash.
		/// </summary>
		public string AddTrailingBackSlash(string path)
		{
			// A path that already ends in either separator is returned unchanged, so "C:\data\"
			// never becomes "C:\data\\". A null or empty path gets a single separator appended.
			if (!PathEndsWithTrailingBackSlash(path))
			{
				path += FileSystemService.DirectorySeparatorString;
			}

			return path;
		}

		/// <summary> Changes the extension for a path.
		/// </summary>
		public string ChangeExtension(string path, string extension)
		{
			// Null and empty are both rejected with ArgumentNullException, so an empty string
			// reports the same exception type as null.
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			// Normalization comes before the call to System.IO, so the extension is changed on the
			// normalized form of the path.
			PathHelper.NormalizePath(ref path);

			return System.IO.Path.ChangeExtension(path, extension);
		}

		/// <summary>
		/// Combines path arguments
		/// </summary>
		/// <param name="path1">Path 1</param>
		/// <param name="path2">Path 2</param>
		/// <returns>The combined path (for example, a path argument + a path argument)</returns>
		public string Combine(string path1, string path2)
		{
			// Both fragments are required. Path.Combine would accept an empty fragment, but this
			// method rejects it instead of quietly returning the other fragment.
			if (string.IsNullOrEmpty(path1))
			{
				throw new ArgumentNullException(nameof(path1));
			}

			if (string.IsNullOrEmpty(path2))
			{
				throw new ArgumentNullException(nameof(path2));
			}

			PathHelper.NormalizePath(ref path1);
			PathHelper.NormalizePath(ref path2);

			// Both slash kinds are rewritten to the platform separator after combining, so "a/b"
			// combined with "c" yields "a\b\c" on Windows. If path2 is rooted, Path.Combine
			// returns path2 alone.
			return System.IO.Path.Combine(path1, path2)
				.Replace('/', System.IO.Path.DirectorySeparatorChar)
				.Replace('\\', System.IO.Path.DirectorySeparatorChar);
		}

		/// <summary> Combines two host or sub-path fragments and returns a single UNC path representation. 
		/// </summary>
		/// <param name="path1">The first path fragment.</param>
		/// <param name="path2">The second path fragment.</param>
		public string CombineUnc(string path1, string path2)
		{
			return PathHelper.CombineUnc(path1, path2);
		}

		/// <summary>
		/// Copies a file
		/// </summary>
		/// <param name="sourceFile">Source file</param>
		/// <param name="destinationFile">Destination file</param>
		/// <param name="overwrite">Overwrite</param>
		public void CopyFile(string sourceFile, string destinationFile, bool overwrite)
		{
			if (string.IsNullOrEmpty(sourceFile))
			{
				throw new ArgumentNullException(nameof(sourceFile));
			}

			if (string.IsNullOrEmpty(destinationFile))
			{
				throw new ArgumentNullException(nameof(destinationFile));
			}

			PathHelper.NormalizePath(ref sourceFile);
			// The long path prefix is added only after normalization, because the prefixed form
			// disables the framework's own path normalization.
			var source = PathHelper.CheckAddLongPathPrefix(sourceFile);
			PathHelper.NormalizePath(ref destinationFile);
			var destination = PathHelper.CheckAddLongPathPrefix(destinationFile);
			// Both paths carry the long path prefix, so copies beyond the classic MAX_PATH length
			// can succeed on .NET Framework 4.6.2.
			System.IO.File.Copy(source, destination, overwrite);
		}

		/// <summary>
		/// Creates a directory
		/// </summary>
		/// <param name="directory">Directory</param>
		public void CreateDirectory(string directory)
		{
			if (string.IsNullOrEmpty(directory))
			{
				throw new ArgumentNullException(nameof(directory));
			}

			PathHelper.NormalizePath(ref directory);
			// CreateDirectory also creates missing parents and does nothing when the directory
			// already exists.
			System.IO.Directory.CreateDirectory(PathHelper.CheckAddLongPathPrefix(directory));
		}

		/// <summary> Returns a file stream of the local or UNC file for file creation operations.
		/// </summary>
		public FileStream CreateNewFileStreamWithReadWriteAccess(string file)
		{
			if (string.IsNullOrEmpty(file))
			{
				throw new ArgumentNullException(nameof(file));
			}

			PathHelper.NormalizePath(ref file);
			// The directory name is taken from the normalized path without the long path prefix,
			// and the prefix is added only for the create call.
			var directoryName = System.IO.Path.GetDirectoryName(file);

			// The existence check runs on the unprefixed directory name, while the create call
			// uses the prefixed form.
			if (!System.IO.Directory.Exists(directoryName))
			{
				System.IO.Directory.CreateDirectory(PathHelper.CheckAddLongPathPrefix(directoryName));
			}

			// FileMode.CreateNew throws IOException if the file already exists, so this method
			// never overwrites a file. The caller owns the returned stream and must dispose it.
			return new FileStream(PathHelper.CheckAddLongPathPrefix(file), FileMode.CreateNew, FileAccess.ReadWrite);
		}

		/// <summary> Returns a file stream of the local or UNC file for read-only operations.
		/// </summary>
		public FileStream CreateOpenFileStreamWithReadOnlyAccess(string file)
		{
			if (string.IsNullOrEmpty(file))
			{
				throw new ArgumentNullException(nameof(file));
			}

			PathHelper.NormalizePath(ref file);

			// FileMode.Open throws FileNotFoundException when the file is missing. The caller owns
			// the returned stream and must dispose it.
			return new FileStream(PathHelper.CheckAddLongPathPrefix(file), FileMode.Open, FileAccess.Read);
		}

		/// <summary>
		/// Deletes a directory
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="recursive">Recursive</param>
		public void DeleteDirectory(string path, bool recursive)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			// With recursive set to false, Directory.Delete throws IOException when the directory
			// is not empty.
			System.IO.Directory.Delete(PathHelper.CheckAddLongPathPrefix(path), recursive);
		}

		/// <summary>
		/// Deletes a file
		/// </summary>
		/// <param name="file">File</param>
		public void DeleteFile(string file)
		{
			if (string.IsNullOrEmpty(file))
			{
				throw new ArgumentNullException(nameof(file));
			}

			PathHelper.NormalizePath(ref file);
			// File.Delete does not throw when the file is missing.
			System.IO.File.Delete(PathHelper.CheckAddLongPathPrefix(file));
		}

		/// <summary>
		/// Returns a flag indicating whether a directory exists
		/// </summary>
		/// <param name="directory">Directory</param>
		public bool DirectoryExists(string directory)
		{
			// A null or empty path returns false rather than throwing, unlike most members of this
			// class.
			if (string.IsNullOrEmpty(directory))
			{
				return false;
			}

			PathHelper.NormalizePath(ref directory);

			return System.IO.Directory.Exists(PathHelper.CheckAddLongPathPrefix(directory));
		}

		/// <summary> Enumerates an enumerable collection of <see cref="FolderItem"/> instances for a specific directory.
		/// </summary>
		public IEnumerable<FolderItem> EnumerateDirectories(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// Enumeration is lazy, so a missing directory or an access error surfaces when the
			// caller iterates, not when this method returns.
			return new FolderItemCollection(
				new System.IO.DirectoryInfo(PathHelper.CheckAddLongPathPrefix(path)).EnumerateDirectories());
		}

		/// <summary> Enumerates an enumerable collection of <see cref="FolderItem"/> instances for a specific directory. 
		/// </summary>
		public IEnumerable<FolderItem> EnumerateDirectories(string path, string searchPattern)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			return new FolderItemCollection(
				new System.IO.DirectoryInfo(PathHelper.CheckAddLongPathPrefix(path)).EnumerateDirectories(searchPattern));
		}

		/// <summary> Enumerates an enumerable collection of <see cref="FolderItem"/> instances for a specific directory. 
		/// </summary>
		public IEnumerable<FolderItem> EnumerateDirectories(
			string path,
			string searchPattern,
			System.IO.SearchOption searchOption)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// With SearchOption.AllDirectories, an inaccessible subfolder stops the enumeration
			// part way through.
			return new FolderItemCollection(
				new System.IO.DirectoryInfo(PathHelper.CheckAddLongPathPrefix(path)).EnumerateDirectories(searchPattern, searchOption));
		}

		/// <summary> Enumerates an enumerable collection of <see cref="FileItem"/> instances for a specific directory. 
		/// </summary>
		public IEnumerable<FileItem> EnumerateFiles(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// Enumeration is lazy, so a missing directory or an access error surfaces when the
			// caller iterates, not when this method returns.
			return new FileItemCollection(
				new System.IO.DirectoryInfo(PathHelper.CheckAddLongPathPrefix(path)).EnumerateFiles());
		}

		/// <summary> Enumerates an enumerable collection of <see cref="FileItem"/> instances for a specific directory. 
		/// </summary>
		public IEnumerable<FileItem> EnumerateFiles(string path, string searchPattern)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			return new FileItemCollection(
				new System.IO.DirectoryInfo(PathHelper.CheckAddLongPathPrefix(path)).EnumerateFiles(searchPattern));
		}

		/// <summary> Enumerates an enumerable collection of <see cref="FileItem"/> instances for a specific directory. 
		/// </summary>
		public IEnumerable<FileItem> EnumerateFiles(string path, string searchPattern, System.IO.SearchOption searchOption)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// With SearchOption.AllDirectories, an inaccessible subfolder stops the enumeration
			// part way through.
			return new FileItemCollection(
				new System.IO.DirectoryInfo(PathHelper.CheckAddLongPathPrefix(path)).EnumerateFiles(searchPattern, searchOption));
		}

		/// <summary>
		/// Returns a flag indicating whether a file exists
		/// </summary>
		/// <param name="file">File</param>
		public bool FileExists(string file)
		{
			if (string.IsNullOrEmpty(file))
			{
				return false;
			}

			PathHelper.NormalizePath(ref file);

			return System.IO.File.Exists(PathHelper.CheckAddLongPathPrefix(file));
		}

		/// <summary>
		/// Returns a folder item based on a path value
		/// </summary>
		/// <param name="path">Path</param>
		/// <returns>A folder item</returns>
		public FolderItem GetFolderItem(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			var item = new System.IO.DirectoryInfo(PathHelper.CheckAddLongPathPrefix(path));

			// The long path prefix is stripped from every returned path, so callers never see the
			// prefixed form.
			return new FolderItem
			{
				FullName = PathHelper.ForceRemoveLongPathPrefix(item.FullName),
				Name = item.Name,
				Parent = PathHelper.ForceRemoveLongPathPrefix(item.Parent?.FullName) ?? string.Empty,
			};
		}

		/// <summary> Gets the directory name based on the path value.
		/// </summary>
		public string GetDirectoryName(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			return System.IO.Path.GetDirectoryName(path);
		}

		/// <summary>
		/// Returns a file item based on a path value
		/// </summary>
		/// <param name="path">Path</param>
		/// <returns>Relativity.Transfer.FileItem instance</returns>
		public FileItem GetFileItem(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			// The long path prefix is removed from FolderName and FullName, so callers never see
			// the prefixed form.
			var item = new FileInfo(PathHelper.CheckAddLongPathPrefix(path));

			return new FileItem
			{
				FolderName = PathHelper.ForceRemoveLongPathPrefix(item.DirectoryName),
				FullName = PathHelper.ForceRemoveLongPathPrefix(item.FullName),
				Length = item.Length,
				Name = item.Name
			};
		}

		/// <summary>
		/// Returns a file based on a path value.
		/// </summary>
		public string[] GetFiles(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// The returned paths keep the long path prefix, unlike GetFileItem and GetFolderItem,
			// which strip it.
			return System.IO.Directory.GetFiles(PathHelper.CheckAddLongPathPrefix(path));
		}

		/// <summary>
		/// Returns a file based on a path value.
		/// </summary>
		public string[] GetFiles(string path, string searchPattern)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			return System.IO.Directory.GetFiles(PathHelper.CheckAddLongPathPrefix(path), searchPattern);
		}

		/// <summary>
		/// Returns a file based on a path value.
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="searchPattern">Search  pattern</param>
		/// <param name="searchOption">Option</param>
		public string[] GetFiles(string path, string searchPattern, System.IO.SearchOption searchOption)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			return System.IO.Directory.GetFiles(PathHelper.CheckAddLongPathPrefix(path), searchPattern, searchOption);
		}

		/// <summary>
		/// Gets the file creation time
		/// </summary>
		/// <param name="path">Path</param>
		/// <returns>DateTime timestamp</returns>
		public DateTime GetFileCreationTime(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// No long path prefix is added here, unlike the setters. A missing file returns the
			// platform default time instead of throwing.
			return System.IO.File.GetCreationTime(path);
		}

		/// <summary>
		/// Gets the file last access time
		/// </summary>
		/// <param name="path">Path</param>
		/// <returns>DateTime timestamp</returns>
		public DateTime GetFileLastAccessTime(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// No long path prefix is added here, unlike the setters. A missing file returns the
			// platform default time instead of throwing.
			return System.IO.File.GetLastAccessTime(path);
		}

		/// <summary>
		/// Gets the file last write time
		/// </summary>
		/// <param name="path">Path</param>
		/// <returns>DateTime timestamp</returns>
		public DateTime GetFileLastWriteTime(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// No long path prefix is added here, unlike the setters. A missing file returns the
			// platform default time instead of throwing.
			return System.IO.File.GetLastWriteTime(path);
		}

		/// <summary>
		/// Gets the file length 
		/// </summary>
		/// <param name="path">Path</param>
		public long GetFileLength(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// An explicit check is made so a missing file raises a localized FileNotFoundException
			// that names the path. FileExists normalizes the path again.
			if (!FileExists(path))
			{
				throw new FileNotFoundException(string.Format(
					CultureInfo.CurrentCulture,
					CoreStrings.TheFileDoesNotExistExceptionMessage,
					path), path);
			}

			return new System.IO.FileInfo(PathHelper.CheckAddLongPathPrefix(path)).Length;
		}

		/// <summary>
		/// Gets the file name from a path.
		/// </summary>
		public string GetFileName(string file)
		{
			if (string.IsNullOrEmpty(file))
			{
				throw new ArgumentNullException(nameof(file));
			}

			PathHelper.NormalizePath(ref file);

			return System.IO.Path.GetFileName(file);
		}

		/// <summary>
		/// Gets the file name w/o extension
		/// </summary>
		/// <param name="path">Path</param>
		public string GetFileNameWithoutExtension(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			return System.IO.Path.GetFileNameWithoutExtension(path);
		}

		/// <summary>
		/// Gets the full path
		/// </summary>
		/// <param name="path">Path</param>
		public string GetFullPath(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			// Path.GetFullPath resolves a relative path against the process's current directory.
			return System.IO.Path.GetFullPath(path);
		}

		/// <summary>
		/// Gets the path root
		/// </summary>
		/// <param name="path">Path</param>
		public string GetPathRoot(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			return System.IO.Path.GetPathRoot(path);
		}

		/// <summary>
		/// Gets a temporary file name
		/// </summary>
		public string GetTempFileName()
		{
			// Path.GetTempFileName creates a zero-byte file on disk and throws IOException if the
			// temp folder already holds 65535 such files.
			return System.IO.Path.GetTempFileName();
		}

		/// <summary>
		/// Returns a flag indicating whether the directory is empty (no objects)
		/// </summary>
		/// <param name="directory">Directory</param>
		public bool IsDirectoryEmpty(string directory)
		{
			if (string.IsNullOrEmpty(directory))
			{
				// A null or empty path returns false, which reads as "not empty", so a caller will
				// never delete or skip content based on it.
				return false;
			}

			PathHelper.NormalizePath(ref directory);

			// Any() stops at the first entry found, so large directories are not fully listed. A
			// missing directory throws.
			return !System.IO.Directory.EnumerateFileSystemEntries(PathHelper.CheckAddLongPathPrefix(directory)).Any();
		}

		/// <summary>
		/// Returns a flag indicating whether the path is absolute
		/// </summary>
		/// <param name="path">Path</param>
		public bool IsPathRooted(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return false;
			}

			PathHelper.NormalizePath(ref path);

			return System.IO.Path.IsPathRooted(path);
		}

		/// <summary> Returns a value that indicates whether the path is a UNC path.
		/// </summary>
		public bool IsUncPath(string path)
		{
			return PathHelper.IsUncPath(path);
		}

		/// <summary> Returns a value indicating whether the specific path is a UNIX path.
		/// </summary>
		/// <param name="path">The input path value.</param>
		public bool IsUnixPath(string path)
		{
			// A null or empty path returns false before PathHelper.IsUnixPath is called.
			if (string.IsNullOrEmpty(path))
			{
				return false;
			}

			return PathHelper.IsUnixPath(path);
		}

		/// <summary>
		/// Moves a file
		/// </summary>
		/// <param name="sourceFile">Source file</param>
		/// <param name="destinationFile">Destination file</param>
		public void MoveFile(string sourceFile, string destinationFile)
		{
			if (string.IsNullOrEmpty(sourceFile))
			{
				throw new ArgumentNullException(nameof(sourceFile));
			}

			if (string.IsNullOrEmpty(destinationFile))
			{
				throw new ArgumentNullException(nameof(destinationFile));
			}

			PathHelper.NormalizePath(ref sourceFile);
			var source = PathHelper.CheckAddLongPathPrefix(sourceFile);
			PathHelper.NormalizePath(ref destinationFile);
			var destination = PathHelper.CheckAddLongPathPrefix(destinationFile);
			// File.Move throws IOException if the destination exists; it has no overwrite option.
			System.IO.File.Move(source, destination);
		}

		/// <summary> This method validates whether the specific path value is terminated with a back-slash.
		/// </summary>
		/// <param name="path">The input path value.</param>
		public bool PathEndsWithTrailingBackSlash(string path)
		{
			// The check uses an ordinal comparison, so culture plays no part in it. The
			// case-insensitive flag has no effect on separator characters.
			return !string.IsNullOrEmpty(path)
			       && (path.EndsWith(FileSystemService.DirectorySeparatorString, StringComparison.OrdinalIgnoreCase)
			           || path.EndsWith(
				           FileSystemService.AltDirectorySeparatorString,
				           StringComparison.OrdinalIgnoreCase));
		}

		/// <summary> This method reads the entire contents of a file with the specific input path value 
		/// and returns a <see cref="string"/> that represents the contents maintaining blank lines and spaces.
		/// </summary>
		/// <param name="path">The input path value.</param>
		public string ReadAllText(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);

			return System.IO.File.ReadAllText(PathHelper.CheckAddLongPathPrefix(path));
		}

		/// <summary>
		/// Sets the directory creation time
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="value">Value</param>
		public void SetDirectoryCreationTime(string path, DateTime value)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			System.IO.Directory.SetCreationTime(PathHelper.CheckAddLongPathPrefix(path), value);
		}

		/// <summary>
		/// Sets the directory last access time
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="value">Value</param>
		public void SetDirectoryLastAccessTime(string path, DateTime value)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			// The value is converted to local time first. A value of kind Unspecified is treated
			// as UTC by ToLocalTime and shifted.
			System.IO.Directory.SetLastAccessTime(PathHelper.CheckAddLongPathPrefix(path), value.ToLocalTime());
		}

		/// <summary>
		/// Sets the directory last write time
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="value">Value</param>
		public void SetDirectoryLastWriteTime(string path, DateTime value)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			// The value is converted to local time first. A value of kind Unspecified is treated
			// as UTC by ToLocalTime and shifted.
			System.IO.Directory.SetLastWriteTime(PathHelper.CheckAddLongPathPrefix(path), value.ToLocalTime());
		}

		/// <summary>
		/// Sets the file creation time
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="value">Value</param>
		public void SetFileCreationTime(string path, DateTime value)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			// The value is passed as given, without the local time conversion that the last access
			// and last write setters apply.
			System.IO.File.SetCreationTime(PathHelper.CheckAddLongPathPrefix(path), value);
		}

		/// <summary>
		/// Sets the file last access time
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="value">Value</param>
		public void SetFileLastAccessTime(string path, DateTime value)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			// The value is converted to local time first. A value of kind Unspecified is treated
			// as UTC by ToLocalTime and shifted.
			System.IO.File.SetLastAccessTime(PathHelper.CheckAddLongPathPrefix(path), value.ToLocalTime());
		}

		/// <summary>
		/// Sets the file last write time
		/// </summary>
		/// <param name="path">Path</param>
		/// <param name="value">Value</param>
		public void SetFileLastWriteTime(string path, DateTime value)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			// The value is converted to local time first. A value of kind Unspecified is treated
			// as UTC by ToLocalTime and shifted.
			System.IO.File.SetLastWriteTime(PathHelper.CheckAddLongPathPrefix(path), value.ToLocalTime());
		}

		/// <summary> This method trims a single leading forward slash [eg: <c>"/"</c>]
		/// from a path value.
		/// </summary>
		/// <param name="path">The input path value.</param>
		public string TrimLeadingSlash(string path)
		{
			return PathHelper.TrimLeadingSlash(path);
		}

		/// <summary> This method trims a single trailing forward slash [eg: <c>"/"</c>]
		/// from a path value.
		/// </summary>
		/// <param name="path">The input path value.</param>
		public string TrimTrailingSlash(string path)
		{
			return PathHelper.TrimTrailingSlash(path);
		}

		/// <summary> This method creates a new file overwriting any existing file and writes the specific
		/// content in the file.
		/// </summary>
		/// <param name="path">The input path value.</param>
		/// <param name="contents">The input contents value.</param>
		public void WriteAllText(string path, string contents)
		{
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			PathHelper.NormalizePath(ref path);
			// File.WriteAllText writes UTF-8 without a byte order mark and replaces any existing
			// file. A null contents value writes an empty file.
			System.IO.File.WriteAllText(PathHelper.CheckAddLongPathPrefix(path), contents);
		}
		#endregion

		static FileSystemService()
		{
			// On Windows this is "\" and the alternate separator is "/".
			FileSystemService.DirectorySeparatorString = Path.DirectorySeparatorChar.ToString(CultureInfo.InvariantCulture);
			FileSystemService.AltDirectorySeparatorString = Path.AltDirectorySeparatorChar.ToString();
		}
	}
}
