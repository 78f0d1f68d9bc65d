namespace Relativity.Transfer
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Enumerates files/directories from the specified search paths.
	/// </summary>
	public abstract class PathEnumeratorBase : IPathEnumerator
	{
		private readonly IPathValidationProvider pathValidationProvider;

		/// <summary>
		/// Initializes a new instance of the <see cref="PathEnumeratorBase"/> class.
		/// </summary>
		/// <param name="log">
		/// The log facade that is responsible for writing to log storage.
		/// </param>
		/// <param name="pathValidationProvider">
		/// The path validation provider.
		/// </param>
		/// <param name="fileSystemService">
		/// The file system service.
		/// </param>
		internal PathEnumeratorBase(ITransferLog log, IPathValidationProvider pathValidationProvider, IFileSystemService fileSystemService)
		{
			if (log == null)
			{
				throw new ArgumentNullException(nameof(log));
			}

			if (pathValidationProvider == null)
			{
				throw new ArgumentNullException(nameof(pathValidationProvider));
			}

			if (fileSystemService == null)
			{
				throw new ArgumentNullException(nameof(fileSystemService));
			}

			this.Log = log;
			this.FileSystemService = fileSystemService;
			this.pathValidationProvider = pathValidationProvider;
		}

		/// <summary>
		/// Gets the log facade that is responsible for writing to log storage.
		/// </summary>
		protected ITransferLog Log { get; }

		/// <summary>
		/// Gets the file system service.
		/// </summary>
		protected IFileSystemService FileSystemService { get; }

		/// <summary>
		/// Enumerates all the transfer paths.
		/// </summary>
		/// <param name="context">
		/// The enumerator context.
		/// </param>
		/// <returns>
		/// The paths that were enumerated.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="context"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The <paramref name="context"/> <see cref="PathEnumeratorContext.SearchPaths"/> is empty.
		/// </exception>
		public virtual Task<EnumeratedPathsResult> EnumerateAsync(PathEnumeratorContext context) => this.EnumerateAsync(context, CancellationToken.None);

		/// <summary>
		/// Enumerates all the transfer paths.
		/// </summary>
		/// <param name="context">
		/// The enumerator context.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The paths that were enumerated.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="context"/> is <see langword="null"/>.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The <paramref name="context"/> <see cref="PathEnumeratorContext.SearchPaths"/> is empty.
		/// </exception>
		public virtual async Task<EnumeratedPathsResult> EnumerateAsync(PathEnumeratorContext context, CancellationToken token)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			// An empty list is rejected before any initialization or storage work; a null
			// SearchPaths is not checked and fails on Count.
			if (context.SearchPaths.Count == 0)
			{
				throw new ArgumentException(Resources.CoreStrings.TransferPathSearchCountArgumentExceptionMessage, nameof(context));
			}

			await this.OnInitializeAsync(context, token).ConfigureAwait(false);

			PathSearchStorage storage = new PathSearchStorage(context, new JsonFileSerializer(), this.Log, token)
			{
				StartTime = DateTime.Now
			};

			// Collect all of the paths to enumerate.
			List<string> searchPaths = context.SearchPaths.Select(this.GetLocalPath).ToList();
			// All search paths are validated together against the target before any folder is
			// walked, so an invalid path fails the call before any results are stored.
			this.pathValidationProvider.Validate(searchPaths, context.TargetPath);

			// Enumerate the paths.
			foreach (string nextSearchPath in searchPaths)
			{
				Stopwatch searchTimeSw = Stopwatch.StartNew();

				this.Log.LogInformation("Preparing to search the '{SearchPath}' search path...", nextSearchPath);

				// Determine if the path is a valid folder.
				if (await this.OnCheckFolderExistsAsync(nextSearchPath, token).ConfigureAwait(false))
				{
					FolderItem folderItem = await this.OnGetFolderItemAsync(nextSearchPath, token).ConfigureAwait(false);
					await this.EnumerateTransferPaths(folderItem.FullName, context, storage, token).ConfigureAwait(false);
				}
				else if (await this.OnCheckFileExistsAsync(nextSearchPath, token).ConfigureAwait(false))
				{
					FileItem fileItem = await this.OnGetFileItemAsync(nextSearchPath, token).ConfigureAwait(false);
					// A single-file search path is added without going through the path validation
					// provider, unlike files found inside folders. With a null folder segment and
					// no subfolder, it is targeted directly at the target path.
					TransferPath transferPath = CreateTransferPath(fileItem.FullName, context, null, fileItem, false);
					storage.Add(transferPath);
				}
				else
				{
					throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.CoreStrings.TransferPathSearchArgumentDoesNotExistExceptionMessage, nextSearchPath));
				}

				searchTimeSw.Stop();
				this.Log.LogInformation("Successfully searched the '{SearchPath}' search path. Elapsed: {Elapsed}", nextSearchPath, searchTimeSw.Elapsed);
			}

			EnumeratedPathsResult enumeratedPathsResult = new EnumeratedPathsResult(context.SearchPaths, storage.Paths, storage.PathErrors, storage.TotalDirectories, true, DateTime.Now - storage.StartTime);
			this.Log.LogInformation("Search local path summary - Total files: {TotalFileCount:n0}, Total bytes: {TotalByteCount:n0}, Total error paths: {TotalErrorPaths}", enumeratedPathsResult.TotalFileCount, enumeratedPathsResult.TotalByteCount, enumeratedPathsResult.ErrorPaths.Count());

			// The total is cross-checked by saving every file item into a separate job service and
			// comparing its computed file count; directory items are excluded so only files are
			// compared. A mismatch throws rather than returning a partial result.
			if (context.ValidateTotalFileCount)
			{
				// Create a transfer job service, needed for the calculated statistics.
				TransferJobService transferJobService = new TransferJobService(new TransferRequest(), new ClientConfiguration(), this.Log, token);

				// Add our enumerated transfer paths.
				foreach (TransferPath nextTransferPath in enumeratedPathsResult.Paths.Where(x => x.PathAttributes.HasFlag(TransferPathAttributes.File)))
				{
					transferJobService.Save(nextTransferPath);
				}

				ITransferStatistics enumeratedPathsStatistics = transferJobService.CalculateStatistics();
				if (enumeratedPathsStatistics.TotalRequestFiles != enumeratedPathsResult.TotalFileCount)
				{
					throw new TransferException(string.Format(CultureInfo.CurrentCulture, Resources.CoreStrings.ValidateTotalFileCountExceptionMessage, enumeratedPathsResult.TotalFileCount, enumeratedPathsStatistics.TotalRequestFiles));
				}
			}

			return enumeratedPathsResult;
		}

		/// <summary>
		/// Enumerates all the transfer paths and then streams these to the specified directory.
		/// </summary>
		/// <param name="batchDirectory">
		/// The directory where file batch(es) are to be saved.
		/// </param>
		/// <param name="context">
		/// The enumerator context.
		/// </param>
		/// <returns>
		/// The serialized paths that were enumerated.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="batchDirectory"/> is <see langword="null"/> -or-
		/// the <paramref name="context"/> is <see langword="null"/> -or-
		/// the <paramref name="context"/> <see cref="PathEnumeratorContext.SearchPaths"/> contains a <see langword="null"/> value.
		/// </exception>
		/// <exception cref="DirectoryNotFoundException">
		/// The <paramref name="batchDirectory"/> does not exist.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The <paramref name="context"/> <see cref="PathEnumeratorContext.SearchPaths"/> is empty -or-
		/// the <paramref name="context"/> <see cref="PathEnumeratorContext.SearchPaths"/> contains an <paramref name="batchDirectory"/> value.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="GlobalSettings.MaxFilesPerBatch"/> is less than 1 -or-
		/// the <see cref="GlobalSettings.MaxBytesPerBatch"/> is less than 1.
		/// </exception>
		public virtual Task<SerializedPathsResult> SerializeAsync(string batchDirectory, PathEnumeratorContext context) => this.SerializeAsync(batchDirectory, context, CancellationToken.None);

		/// <summary>
		/// Enumerates all the transfer paths and then streams these to the specified directory.
		/// </summary>
		/// <param name="batchDirectory">
		/// The directory where file batch(es) are to be saved.
		/// </param>
		/// <param name="context">
		/// The enumerator context.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The serialized paths that were enumerated.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="batchDirectory"/> is <see langword="null"/> -or-
		/// the <paramref name="context"/> is <see langword="null"/> -or-
		/// the <paramref name="context"/> <see cref="PathEnumeratorContext.SearchPaths"/> contains a <see langword="null"/> value.
		/// </exception>
		/// <exception cref="DirectoryNotFoundException">
		/// The <paramref name="batchDirectory"/> does not exist.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// The <paramref name="context"/> <see cref="PathEnumeratorContext.SearchPaths"/> is empty -or-
		/// the <paramref name="context"/> <see cref="PathEnumeratorContext.SearchPaths"/> contains an <paramref name="batchDirectory"/> value.
		/// </exception>
		/// <exception cref="InvalidOperationException">
		/// The <see cref="GlobalSettings.MaxFilesPerBatch"/> is less than 1 -or-
		/// the <see cref="GlobalSettings.MaxBytesPerBatch"/> is less than 1.
		/// </exception>.
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This has been reviewed and is OK.")]
		public async Task<SerializedPathsResult> SerializeAsync(string batchDirectory, PathEnumeratorContext context, CancellationToken token)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			if (context.SearchPaths.Count == 0)
			{
				throw new ArgumentException(Resources.CoreStrings.TransferPathSearchCountArgumentExceptionMessage, nameof(context));
			}

			// An empty batchDirectory is rejected with ArgumentNullException as well as a null
			// one.
			if (string.IsNullOrEmpty(batchDirectory))
			{
				throw new ArgumentNullException(nameof(batchDirectory));
			}

			// Both batch limits must be at least 1 before any enumeration starts, so a
			// misconfigured limit fails fast rather than after a long walk.
			if (GlobalSettings.Instance.MaxBytesPerBatch < 1)
			{
				throw new InvalidOperationException(Resources.CoreStrings.MaxBytesPerBatchExceptionMessage);
			}

			if (GlobalSettings.Instance.MaxFilesPerBatch < 1)
			{
				throw new InvalidOperationException(Resources.CoreStrings.MaxFilesPerBatchExceptionMessage);
			}

			await this.OnInitializeAsync(context, token).ConfigureAwait(false);
			// The serializer owns the storage the folder walk writes into, so folder results and
			// single files both end up in its batches.
			BatchSerializer batchSerializer = new BatchSerializer(batchDirectory, context, this.pathValidationProvider, this.Log);

			// Collect all of the paths to enumerate.
			List<string> searchPaths = context.SearchPaths.Select(this.GetLocalPath).ToList();
			this.pathValidationProvider.Validate(searchPaths, context.TargetPath);

			// Enumerate the paths.
			foreach (string nextSearchPath in searchPaths)
			{
				Stopwatch searchTimeSw = Stopwatch.StartNew();
				this.Log.LogInformation("Preparing to batch the '{SearchPath}' search path...", nextSearchPath);

				// Determine if the path is a valid folder.
				if (await this.OnCheckFolderExistsAsync(nextSearchPath, token).ConfigureAwait(false))
				{
					FolderItem folderItem = await this.OnGetFolderItemAsync(nextSearchPath, token).ConfigureAwait(false);
					await this.EnumerateTransferPaths(folderItem.FullName, context, batchSerializer.Storage, token).ConfigureAwait(false);
				}
				else if (await this.OnCheckFileExistsAsync(nextSearchPath, token).ConfigureAwait(false))
				{
					FileItem fileItem = await this.OnGetFileItemAsync(nextSearchPath, token).ConfigureAwait(false);
					TransferPath transferPath = CreateTransferPath(fileItem.FullName, context, null, fileItem, false);
					batchSerializer.AddTransferPath(transferPath);
				}
				else
				{
					throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.CoreStrings.TransferPathSearchArgumentDoesNotExistExceptionMessage, nextSearchPath));
				}

				searchTimeSw.Stop();
				this.Log.LogInformation("Successfully batched the '{SearchPath}' search path. Elapsed: {Elapsed}", nextSearchPath, searchTimeSw.Elapsed);
			}

			// Whatever was collected is written out as the final batch only after every search
			// path has been walked.
			SerializedPathsResult serializedPathsResult = await batchSerializer.CreateBatchAsync().ConfigureAwait(false);
			this.Log.LogInformation("Local serialization paths summary - Total files: {TotalFileCount:n0}, Total bytes: {TotalByteCount:n0}, Total error paths: {TotalErrorPaths}, Total batches: {TotalBatchCount}", serializedPathsResult.TotalFileCount, serializedPathsResult.TotalByteCount, serializedPathsResult.ErrorPaths.Count(), serializedPathsResult.Batches.Count);

			return serializedPathsResult;
		}

		/// <summary>
		/// Initializes path enumerating.
		/// </summary>
		/// <param name="context">
		/// The context.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The awaited task.
		/// </returns>
		protected abstract Task OnInitializeAsync(PathEnumeratorContext context, CancellationToken token);

		/// <summary>
		/// Determines if the specified file path exists.
		/// </summary>
		/// <param name="path">
		/// The path that needs to be verified for existence.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if it exists; otherwise, <see langword="false"/>.
		/// </returns>
		protected abstract Task<bool> OnCheckFileExistsAsync(string path, CancellationToken token);

		/// <summary>
		/// Determines if the specified folder path exists.
		/// </summary>
		/// <param name="path">
		/// The path that needs to be verified for existence.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if it exists; otherwise, <see langword="false"/>.
		/// </returns>
		protected abstract Task<bool> OnCheckFolderExistsAsync(string path, CancellationToken token);

		/// <summary>
		/// Determines if the specified folder is empty.
		/// </summary>
		/// <param name="path">
		/// The path that needs to be verified for empty.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// <see langword="true"/> if empty; otherwise, <see langword="false"/>.
		/// </returns>
		protected abstract Task<bool> OnCheckIsEmptyAsync(string path, CancellationToken token);

		/// <summary>
		/// Enumerates all the files contained in the specified folder.
		/// </summary>
		/// <param name="path">
		/// The folder path.
		/// </param>
		/// <param name="context">
		/// The enumerator context.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The awaited task that contains all the file paths.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Nested in a Task type.")]
		protected abstract Task<IEnumerable<FileItem>> OnEnumerateFilesAsync(string path, PathEnumeratorContext context, CancellationToken token);

		/// <summary>
		/// Enumerates all the folders contained in the specified folder.
		/// </summary>
		/// <param name="path">
		/// The folder path.
		/// </param>
		/// <param name="context">
		/// The enumerator context.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The awaited task that contains all the folder paths.
		/// </returns>
		[SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Nested in a Task type.")]
		protected abstract Task<IEnumerable<FolderItem>> OnEnumerateFoldersAsync(string path, PathEnumeratorContext context, CancellationToken token);

		/// <summary>
		/// Gets the specified file path.
		/// </summary>
		/// <param name="path">
		/// The file path.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The awaited task that contains the file item.
		/// </returns>
		protected abstract Task<FileItem> OnGetFileItemAsync(string path, CancellationToken token);

		/// <summary>
		/// Gets the specified folder path.
		/// </summary>
		/// <param name="path">
		/// The folder path.
		/// </param>
		/// <param name="token">
		/// The cancellation token.
		/// </param>
		/// <returns>
		/// The awaited task that contains the folder item.
		/// </returns>
		protected abstract Task<FolderItem> OnGetFolderItemAsync(string path, CancellationToken token);

		/// <summary>
		/// Gets the maximum degree of file parallelism.
		/// </summary>
		/// <param name="context">
		/// The path enumerator context.
		/// </param>
		/// <returns>
		/// The maximum degree of file parallelism.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="context"/> is <see langword="null"/>.
		/// </exception>
		protected virtual int GetMaxDegreeOfFileParallelism(PathEnumeratorContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			// The context value is honoured only up to 8; a smaller value, including 1, is used as
			// given.
			return Math.Min(context.MaxDegreeOfFileParallelism, 8);
		}

		/// <summary>
		/// Gets the maximum degree of directory parallelism.
		/// </summary>
		/// <param name="context">
		/// The path enumerator context.
		/// </param>
		/// <returns>
		/// The maximum degree of directory parallelism.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// The <paramref name="context"/> is <see langword="null"/>.
		/// </exception>
		protected virtual int GetMaxDegreeOfDirectoryParallelism(PathEnumeratorContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			return Math.Min(context.MaxDegreeOfDirectoryParallelism, 8);
		}

		/// <summary>
		/// Gets the local path that is specified from search paths.
		/// </summary>
		/// <param name="path">
		/// The path.
		/// </param>
		/// <returns>
		/// The local path.
		/// </returns>
		protected virtual string GetLocalPath(string path) => path;

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This has been reviewed.")]
		private async Task EnumerateTransferPaths(string searchPath, PathEnumeratorContext context, PathSearchStorage storage, CancellationToken token)
		{
			// Search the folders.
			FolderItem searchPathFolderItem = await this.OnGetFolderItemAsync(searchPath, token).ConfigureAwait(false);
			// A search path with no parent (a root such as a drive) gets no folder segment in the
			// target, so its contents land directly under the target path; otherwise the search
			// folder's own name becomes the first target segment.
			string searchPathFolder = string.IsNullOrEmpty(searchPathFolderItem.Parent) ? null : searchPathFolderItem.Name;

			ConcurrentStack<FolderItem> folderStack = new ConcurrentStack<FolderItem>(new[] { searchPathFolderItem });
			ConcurrentStack<FolderItem> subFolderStack = new ConcurrentStack<FolderItem>();

			// Have to handle an empty folder here. In addition, if the first search path is a file and not a folder,
			// then the actual file will be handled inside the OnEnumerateFilesAsync below and not here by design.
			if (context.Configuration.TransferEmptyDirectories && await this.OnCheckIsEmptyAsync(searchPath, token).ConfigureAwait(false))
			{
				TransferPath emptyTransferPath = new TransferPath(searchPathFolderItem.FullName, TransferPathAttributes.Directory | TransferPathAttributes.Empty, context.TargetPath, TransferDirection.Upload);
				PathValidationResult validatedEmptyTransferPath = this.pathValidationProvider.Validate(emptyTransferPath);
				storage.Add(emptyTransferPath, validatedEmptyTransferPath);
				if (validatedEmptyTransferPath.IsOk)
				{
					context.PublishProgress(true, storage);
				}

				return;
			}

			// The walk is breadth-first by level: each pass processes every folder in the current
			// level in parallel and collects their children into subFolderStack for the next pass.
			// The loop ends when a level yields no children or cancellation is seen.
			while (folderStack.Count > 0)
			{
				if (token.IsCancellationRequested)
				{
					break;
				}

				// Both limits are re-read each level, so an override that changes with the context
				// takes effect on the next level; each is capped at 8 regardless of the context
				// value.
				int maxDegreeOfDirectoryParallelism = this.GetMaxDegreeOfDirectoryParallelism(context);
				int maxDegreeOfFileParallelism = this.GetMaxDegreeOfFileParallelism(context);

				// subFolderStack is shared by all directory workers of this level and must start
				// empty, or children from the previous level would be walked twice.
				subFolderStack.Clear();
				// Directory workers run synchronously inside Parallel.ForEach and block on the
				// async hooks with GetResult, so each worker holds a thread until its folder's
				// listing completes. Cancelling the token makes Parallel.ForEach throw
				// OperationCanceledException rather than return quietly.
				Parallel.ForEach(
					folderStack,
					new ParallelOptions { CancellationToken = token, MaxDegreeOfParallelism = maxDegreeOfDirectoryParallelism },
					() => 0,
					(nextFolderItem, loopState, localCount) =>
					{
						if (token.IsCancellationRequested)
						{
							loopState.Stop();
						}

						string nextFolderPath = nextFolderItem.FullName;
						List<FolderItem> subFolders;
						try
						{
							// Folders are listed before files, and a failure in either returns
							// early, so a folder that cannot be listed contributes no files, no
							// empty-directory item, no count and no children. Only path-related,
							// non-fatal exceptions are recorded as path errors; anything else
							// propagates and fails the whole enumeration.
							subFolders = this.OnEnumerateFoldersAsync(nextFolderPath, context, token).ConfigureAwait(false).GetAwaiter().GetResult().ToList();
						}
						catch (Exception ex)
						{
							if (ex.IsFatalException() || !ex.IsPathException())
							{
								throw;
							}

							this.RegisterPathError(context, storage, nextFolderPath, ex);
							return 0;
						}

						List<FileItem> files;
						try
						{
							files = this.OnEnumerateFilesAsync(nextFolderPath, context, token).ConfigureAwait(false).GetAwaiter().GetResult().ToList();
						}
						catch (Exception ex)
						{
							if (ex.IsFatalException() || !ex.IsPathException())
							{
								throw;
							}

							this.RegisterPathError(context, storage, nextFolderPath, ex);
							return 0;
						}

						context.PublishProgress(false, storage);

						// Check to see if this was nested, which is this parented.
						bool isParentedDirectorySearch = nextFolderItem.Parent != null;
						// Files are validated and stored in parallel with a second, nested limit,
						// so the total worker count can reach the directory limit times the file
						// limit, for example 8 x 8 = 64. The storage is written from all of these
						// workers at once.
						Parallel.ForEach(
							files,
							new ParallelOptions { CancellationToken = token, MaxDegreeOfParallelism = maxDegreeOfFileParallelism },
							() => 0,
							(fileItem, innerLoopState, innerLocalCount) =>
							{
								if (token.IsCancellationRequested)
								{
									innerLoopState.Stop();
								}

								// The original searchPath, not the current folder, is passed so
								// the subfolder segment is computed relative to the top of the
								// search.
								TransferPath transferPath = CreateTransferPath(searchPath, context, searchPathFolder, fileItem, isParentedDirectorySearch);
								PathValidationResult validationResult = this.pathValidationProvider.Validate(transferPath);
								storage.Add(transferPath, validationResult);

								return 0;
							},
							i => { /* Finalize the actions for each degree of parallelism */ });

						// If configured, include empty folders.
						bool isEmptyFolder = !subFolders.Any() && !files.Any();
						// A folder is empty only when it has neither subfolders nor files, so a
						// folder holding only empty subfolders is not itself recorded; each empty
						// leaf is recorded instead.
						if (context.Configuration.TransferEmptyDirectories && isEmptyFolder)
						{
							this.AddTransferPathForEmptyDirectory(searchPath, context, storage, searchPathFolder, nextFolderItem, isParentedDirectorySearch);
						}

						// When its not empty, we can treat that this as being non-empty
						if (!ReferenceEquals(nextFolderItem, searchPathFolderItem) && !isEmptyFolder)
						{
							storage.IncrementDirectoryCount();
						}

						// Check to see if we need to stop enumerating subfolders.
						if (context.Option != PathEnumeratorOption.AllDirectories)
						{
							return 0;
						}

						foreach (FolderItem subFolder in subFolders)
						{
							subFolderStack.Push(subFolder);
						}

						// Log how many subfolders we've found at the end of each enumeration.
						context.PublishProgress(false, storage);

						return 0;
					},
					i => { /* Finalize the actions for each degree of parallelism */ });

				// Make a copy of the sub-folders to work with, so we don't create a race condition.
				folderStack.Clear();
				if (subFolderStack.Count > 0)
				{
					folderStack.PushRange(subFolderStack.ToArray());
				}
			}

			// A final progress report is always sent once the walk ends, including after
			// cancellation stops it early.
			context.PublishProgress(true, storage);
		}

		private static TransferPath CreateTransferPath(string searchPath, PathEnumeratorContext context, string searchPathFolder, FileItem fileItem, bool isParentedDirectorySearch)
		{
			// A file item without a full name cannot be transferred, so it fails the enumeration
			// instead of producing an empty source path.
			if (string.IsNullOrEmpty(fileItem.FullName))
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resources.CoreStrings.FileInfoInvalidExceptionMessage, fileItem.Name), nameof(fileItem));
			}

			// Without folder preservation every file targets the flat target path, so files with
			// the same name from different folders share one target location.
			if (!context.PreserveFolders)
			{
				return new TransferPath(fileItem.FullName, TransferPathAttributes.File, context.TargetPath, TransferDirection.Upload, fileItem.Name, fileItem.Length);
			}

			string subFolderMaybeNull = null;
			if (isParentedDirectorySearch)
			{
				// The subfolder is found by removing every occurrence of searchPath from the
				// folder name, not only a leading one. For example, with search path C:\data and
				// folder C:\data\a\b, the result is \a\b, trimmed to a\b.
				subFolderMaybeNull = !string.IsNullOrEmpty(fileItem.FolderName) ? fileItem.FolderName.Replace(searchPath, string.Empty) : string.Empty;
				subFolderMaybeNull = PathHelper.TrimLeadingSlash(subFolderMaybeNull);
			}

			string targetPath = BuildTargetPath(context.TargetPath, searchPathFolder, subFolderMaybeNull, context.IsTargetPathUnix).ToString();
			return new TransferPath(fileItem.FullName, TransferPathAttributes.File, targetPath, TransferDirection.Upload, fileItem.Name, fileItem.Length);
		}

		private static StringBuilder BuildTargetPath(string targetPath, string searchPathFolder, string subDirectory, bool isTargetPathUnix)
		{
			StringBuilder builder = new StringBuilder(targetPath);
			// An empty target path is returned unchanged, with no folder segments and no separator
			// conversion.
			if (builder.Length > 0)
			{
				if (!string.IsNullOrEmpty(searchPathFolder))
				{
					// Segments are always joined with a backslash and then converted as a whole.
					// For example, target /root with folder docs and subfolder a\b becomes
					// /root/docs/a/b for a Unix target, or \root\docs\a\b otherwise.
					builder.Append("\\");
					builder.Append(searchPathFolder);
				}

				if (!string.IsNullOrEmpty(subDirectory))
				{
					builder.Append("\\");
					builder.Append(subDirectory);
				}

				if (isTargetPathUnix)
				{
					builder.Replace("\\", "/");
				}
				else
				{
					builder.Replace("/", "\\");
				}
			}

			return builder;
		}

		private void AddTransferPathForEmptyDirectory(string searchPath, PathEnumeratorContext context, PathSearchStorage storage, string searchPathFolder, FolderItem folderItem, bool isParentedDirectorySearch)
		{
			string targetPath = GetTargetPath(searchPath, context, searchPathFolder, folderItem, isParentedDirectorySearch);
			TransferPath transferPath = new TransferPath(folderItem.FullName, TransferPathAttributes.Directory | TransferPathAttributes.Empty, targetPath, TransferDirection.Upload);
			PathValidationResult validatedTransferPath = this.pathValidationProvider.Validate(transferPath);
			storage.Add(transferPath, validatedTransferPath);
		}

		private static string GetTargetPath(string searchPath, PathEnumeratorContext context, string searchPathFolder, FolderItem folderItem, bool isParentedDirectorySearch)
		{
			string targetPath;
			if (!context.PreserveFolders)
			{
				targetPath = context.TargetPath;
			}
			else
			{
				string subDirectoryMaybeNull = null;
				if (isParentedDirectorySearch)
				{
					// For an empty folder the target is taken from its parent, so the empty folder
					// itself is created under the target rather than its name being appended as a
					// segment.
					subDirectoryMaybeNull = !string.IsNullOrEmpty(folderItem.Parent) ? folderItem.Parent.Replace(searchPath, string.Empty) : string.Empty;
					subDirectoryMaybeNull = PathHelper.TrimLeadingSlash(subDirectoryMaybeNull);
				}

				targetPath = BuildTargetPath(context.TargetPath, searchPathFolder, subDirectoryMaybeNull, context.IsTargetPathUnix).ToString();
			}

			return targetPath;
		}

		private void RegisterPathError(PathEnumeratorContext context, PathSearchStorage storage, string path, Exception exception)
		{
			this.Log.LogWarning(exception, "A path enumeration failure occurred for path '{Path}'.", path);
			// The failure is recorded with its message and progress is published, and enumeration
			// of other folders continues.
			storage.PathErrors.Add(new ErrorPath(path, exception.Message));
			context.PublishProgress(false, storage);
		}
	}
}
