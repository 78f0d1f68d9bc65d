using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Relativity.Transfer.Dto;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>
	/// A request to upload or download paths (which can be files or directories).
	/// </summary>
	public sealed class TransferRequest : ITransferRequest
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransferRequest"/> class.
		/// </summary>
		public TransferRequest()
			: this(TransferDirection.Upload, null, null, null)
		{
		}

		private readonly List<TransferPath> requestPaths = new List<TransferPath>();

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferRequest"/> class.
		/// </summary>
		/// <param name="direction">
		/// The direction of the transfer.
		/// </param>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		public TransferRequest(TransferDirection direction, IEnumerable<TransferPath> paths, string targetPath, TransferContext context)
		{
			// Every property is set explicitly, and the paths are added in between.
			this.Application = null;
			this.BatchNumber = 0;
			this.ClientRequestId = Guid.NewGuid();
			this.Context = context;
			this.Direction = direction;
			if (paths != null)
			{
				this.AddPaths(paths);
			}

			this.JobId = null;
			this.Name = "transfer-api";
			this.RemotePathsInUncFormat = true;
			// Requests built here always start with exponential backoff. The configuration
			// constructor may choose a fixed wait instead.
			this.RetryStrategy = RetryStrategies.CreateExpBackoffStrategy();
			this.SourcePathResolver = null;
			this.SubmitApmMetrics = true;
			this.Tag = null;
			this.TargetPathResolver = null;
			this.TargetPath = targetPath;
			this.TotalBatchCount = 0;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferRequest"/> class.
		/// </summary>
		/// <param name="configuration">
		/// The configuration.
		/// </param>
		public TransferRequest(TransferRequestConfiguration configuration)
			: this(configuration, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferRequest"/> class.
		/// </summary>
		/// <param name="configuration">
		/// The configuration.
		/// </param>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		public TransferRequest(TransferRequestConfiguration configuration, IEnumerable<TransferPath> paths)
			: this(configuration, paths, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferRequest"/> class.
		/// </summary>
		/// <param name="configuration">
		/// The configuration.
		/// </param>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		public TransferRequest(TransferRequestConfiguration configuration, IEnumerable<TransferPath> paths, TransferContext context)
		{
			if (configuration == null)
				throw new ArgumentNullException(nameof(configuration));

			this.Application = configuration.Application;
			this.BatchNumber = 0;
			// A configured client request id is kept as it is. A fresh one is generated only when
			// the configuration leaves it null.
			this.ClientRequestId = configuration.ClientRequestId ?? Guid.NewGuid();
			this.Context = context;
			this.Direction = configuration.Direction;
			this.JobId = configuration.JobId;
			this.Name = configuration.Name;
			this.RemotePathsInUncFormat = configuration.RemotePathsInUncFormat;
			// A positive RetryWaitTimeSeconds selects a fixed wait of that many seconds. Zero or a
			// negative value falls back to exponential backoff. For example, 5 gives a fixed
			// 5-second strategy and 0 gives backoff.
			this.RetryStrategy = configuration.RetryWaitTimeSeconds > 0 ? RetryStrategies.CreateFixedTimeStrategy(configuration.RetryWaitTimeSeconds) : RetryStrategies.CreateExpBackoffStrategy();
			this.SourcePathResolver = null;
			this.SubmitApmMetrics = configuration.SubmitApmMetrics;
			this.Tag = null;
			this.TargetPathResolver = null;
			this.TargetPath = configuration.TargetPath;
			this.TotalBatchCount = 0;
			// Paths are added last, after every property has been copied from the configuration.
			if (paths != null)
			{
				this.AddPaths(paths);
			}
		}

		/// <summary>
		/// Gets or sets the application associated with the request.
		/// </summary>
		public string Application { get; set; }

		/// <summary>
		/// Gets the batch number.
		/// </summary>
		public int BatchNumber { get; internal set; }

		/// <summary>
		/// Gets or sets the client request identifier.
		/// </summary>
		public Guid? ClientRequestId { get; set; }

		/// <summary>
		/// Gets or sets the transfer context.
		/// </summary>
		public TransferContext Context { get; set; }

		/// <summary>
		/// Gets or sets the transfer direction.
		/// </summary>
		public TransferDirection Direction { get; set; }

		/// <summary>
		/// Gets or sets the job identifier.
		/// </summary>
		public Guid? JobId { get; set; }

		/// <summary>
		/// Gets or sets the name of the process.
		/// </summary>
		[SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed.")]
		public string Name { get; set; }

		/// <summary>
		/// Gets the collection of paths.
		/// </summary>
		public IReadOnlyList<TransferPath> Paths => this.requestPaths;

		/// <summary>
		/// Gets or sets a value indicating whether remote paths should be converted to UNC (\\servername\) format.
		/// </summary>
		/// <default>
		/// The default value is <c>true</c>.
		/// </default>
		public bool RemotePathsInUncFormat { get; set; }

		/// <summary>
		/// Gets or sets the retry strategy.
		/// </summary>
		public IRetryStrategy RetryStrategy { get; set; }

		/// <summary>
		/// Gets or sets the path resolver for the source.
		/// </summary>
		public IRemotePathResolver SourcePathResolver { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether APM metrics are submitted.
		/// </summary>
		public bool SubmitApmMetrics { get; set; }

		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// Gets or sets the target path.
		/// </summary>
		public string TargetPath { get; set; }

		/// <summary>
		/// Gets or sets the path resolver for the target.
		/// </summary>
		public IRemotePathResolver TargetPathResolver { get; set; }

		/// <summary>
		/// Gets the total batch count.
		/// </summary>
		public int TotalBatchCount { get; internal set; }

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the specified transfer request configuration.
		/// </summary>
		/// <param name="configuration">
		/// The transfer request configuration.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest FromConfiguration(TransferRequestConfiguration configuration)
		{
			// The casts to TransferContext, string and similar types in these overloads choose the
			// intended overload. Without them, a bare null would be ambiguous between the string
			// and context overloads.
			return FromConfiguration(configuration, (TransferContext)null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the specified transfer request configuration.
		/// </summary>
		/// <param name="configuration">
		/// The transfer request configuration.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest FromConfiguration(TransferRequestConfiguration configuration, TransferContext context)
		{
			return FromConfiguration(configuration, null, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the specified transfer request configuration.
		/// </summary>
		/// <param name="configuration">
		/// The transfer request configuration.
		/// </param>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest FromConfiguration(TransferRequestConfiguration configuration, IEnumerable<TransferPath> paths)
		{
			return FromConfiguration(configuration, paths, null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the specified transfer request configuration.
		/// </summary>
		/// <param name="configuration">
		/// The transfer request configuration.
		/// </param>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest FromConfiguration(TransferRequestConfiguration configuration, IEnumerable<TransferPath> paths, TransferContext context)
		{
			return new TransferRequest(configuration, paths, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download.
		/// </summary>
		/// <param name="path">
		/// The path to transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForDownload(TransferPath path)
		{
			return ForDownload(path, (string)null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download.
		/// </summary>
		/// <param name="path">
		/// The path to transfer.
		/// </param>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForDownload(TransferPath path, string targetPath)
		{
			return ForDownload(path, targetPath, null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download.
		/// </summary>
		/// <param name="path">
		/// The path to transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForDownload(TransferPath path, TransferContext context)
		{
			return ForDownload(path, null, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download.
		/// </summary>
		/// <param name="path">
		/// The path to transfer.
		/// </param>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForDownload(TransferPath path, string targetPath, TransferContext context)
		{
			// A single path is wrapped in an array. A null path is silently skipped later by
			// AddPaths instead of throwing.
			return ForDownload(new[] { path }, targetPath, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download.
		/// </summary>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForDownload(IEnumerable<TransferPath> paths)
		{
			return ForDownload(paths, (string)null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download.
		/// </summary>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForDownload(IEnumerable<TransferPath> paths, string targetPath)
		{
			return ForDownload(paths, targetPath, null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download.
		/// </summary>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForDownload(IEnumerable<TransferPath> paths, TransferContext context)
		{
			return ForDownload(paths, null, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download.
		/// </summary>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForDownload(IEnumerable<TransferPath> paths, string targetPath, TransferContext context)
		{
			return new TransferRequest(TransferDirection.Download, paths, targetPath, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download job.
		/// </summary>
		/// <returns>
		/// The <see cref="TransferRequest"/> for a download job.
		/// </returns>
		public static TransferRequest ForDownloadJob()
		{
			return ForDownloadJob((string)null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download job.
		/// </summary>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/> for a download job.
		/// </returns>
		public static TransferRequest ForDownloadJob(string targetPath)
		{
			return ForDownloadJob(targetPath, null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download job.
		/// </summary>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/> for a download job.
		/// </returns>
		public static TransferRequest ForDownloadJob(TransferContext context)
		{
			return ForDownloadJob(null, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for a download job.
		/// </summary>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/> for a download job.
		/// </returns>
		public static TransferRequest ForDownloadJob(string targetPath, TransferContext context)
		{
			// A job request starts with no paths. Paths are expected to be added later, for
			// example through AddPath or AddPaths.
			return ForDownload(Array.Empty<TransferPath>(), targetPath, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload.
		/// </summary>
		/// <param name="path">
		/// The path to transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForUpload(TransferPath path)
		{
			return ForUpload(path, (string)null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload.
		/// </summary>
		/// <param name="path">
		/// The path to transfer.
		/// </param>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForUpload(TransferPath path, string targetPath)
		{
			return ForUpload(path, targetPath, null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload.
		/// </summary>
		/// <param name="path">
		/// The path to transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForUpload(TransferPath path, TransferContext context)
		{
			return ForUpload(path, null, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload.
		/// </summary>
		/// <param name="path">
		/// The path to transfer.
		/// </param>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForUpload(TransferPath path, string targetPath, TransferContext context)
		{
			// A single path is wrapped in an array. A null path is silently skipped later by
			// AddPaths instead of throwing.
			return ForUpload(new[] { path }, targetPath, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload.
		/// </summary>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForUpload(IEnumerable<TransferPath> paths)
		{
			return ForUpload(paths, (string)null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload.
		/// </summary>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForUpload(IEnumerable<TransferPath> paths, string targetPath)
		{
			return ForUpload(paths, targetPath, null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload.
		/// </summary>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForUpload(IEnumerable<TransferPath> paths, TransferContext context)
		{
			return ForUpload(paths, null, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload.
		/// </summary>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest ForUpload(IEnumerable<TransferPath> paths, string targetPath, TransferContext context)
		{
			return new TransferRequest(TransferDirection.Upload, paths, targetPath, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload job.
		/// </summary>
		/// <returns>
		/// The <see cref="TransferRequest"/> for an upload job.
		/// </returns>
		public static TransferRequest ForUploadJob()
		{
			return ForUploadJob((string)null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload job.
		/// </summary>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/> for an upload job.
		/// </returns>
		public static TransferRequest ForUploadJob(string targetPath)
		{
			return ForUploadJob(targetPath, null);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload job.
		/// </summary>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/> for an upload job.
		/// </returns>
		public static TransferRequest ForUploadJob(TransferContext context)
		{
			return ForUploadJob(null, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> for an upload job.
		/// </summary>
		/// <param name="targetPath">
		/// The target path of the transfer.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/> for an upload job.
		/// </returns>
		public static TransferRequest ForUploadJob(string targetPath, TransferContext context)
		{
			// An upload job request starts with no paths, using the same rule as ForDownloadJob.
			return ForUpload(Array.Empty<TransferPath>(), targetPath, context);
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the search path results.
		/// </summary>
		/// <param name="searchPathsResult">
		/// The search path results.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest FromSearchResult(EnumeratedPathsResult searchPathsResult)
		{
			// This overload supplies a new TransferContext instead of null, unlike the ForUpload
			// and ForDownload overloads.
			return FromSearchResult(searchPathsResult, new TransferContext());
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the search path results.
		/// </summary>
		/// <param name="searchPathsResult">
		/// The search path results.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest FromSearchResult(EnumeratedPathsResult searchPathsResult, TransferContext context)
		{
			if (searchPathsResult == null)
				throw new ArgumentNullException(nameof(searchPathsResult));

			// Local search results become an upload and remote ones a download. The target path is
			// left null. If the result's Paths is null, AddPaths throws ArgumentNullException.
			return new TransferRequest(searchPathsResult.LocalPaths ? TransferDirection.Upload : TransferDirection.Download, searchPathsResult.Paths, null, context);
		}
		
		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the serialized batch.
		/// </summary>
		/// <param name="batch">
		/// The batch.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest FromSerializedBatch(SerializedBatch batch)
		{
			// This overload supplies a new TransferContext instead of null.
			return FromSerializedBatch(batch, new TransferContext());
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the serialized batch.
		/// </summary>
		/// <param name="batch">
		/// The batch.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/>.
		/// </returns>
		public static TransferRequest FromSerializedBatch(SerializedBatch batch, TransferContext context)
		{
			if (batch == null)
				throw new ArgumentNullException(nameof(batch));

			// The job request is built first and the batch file is deserialized afterwards, so a
			// missing or unreadable file fails only in this overload.
			var request = FromSerializedBatchForJob(batch, context);
			request.AddPaths(batch);
			return request;
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the serialized batch for a job.
		/// </summary>
		/// <remarks>
		/// This method does not load the paths in the batch and is faster for creating jobs.
		/// </remarks>
		/// <param name="batch">
		/// The batch.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/> for a job.
		/// </returns>
		public static TransferRequest FromSerializedBatchForJob(SerializedBatch batch)
		{
			return FromSerializedBatchForJob(batch, new TransferContext());
		}

		/// <summary>
		/// Creates a <see cref="TransferRequest"/> from the serialized batch.
		/// </summary>
		/// <remarks>
		/// This method does not load the paths in the batch and is faster for creating jobs.
		/// </remarks>
		/// <param name="batch">
		/// The batch.
		/// </param>
		/// <param name="context">
		/// The transfer context.
		/// </param>
		/// <returns>
		/// The <see cref="TransferRequest"/> for a job.
		/// </returns>
		public static TransferRequest FromSerializedBatchForJob(SerializedBatch batch, TransferContext context)
		{
			if (batch == null)
				throw new ArgumentNullException(nameof(batch));

			// The parameterless constructor already applies the upload defaults and a new id. This
			// initializer then replaces the batch-specific values, including the direction, which
			// is derived from LocalPaths. RetryStrategy keeps the exponential backoff set by that
			// constructor, and TargetPath stays null.
			return new TransferRequest
			{
				Application = null,
				BatchNumber = batch.BatchNumber,
				ClientRequestId = Guid.NewGuid(),
				Context = context,
				Direction = batch.LocalPaths ? TransferDirection.Upload : TransferDirection.Download,
				JobId = null,
				Name = "transfer-api",
				RemotePathsInUncFormat = true,
				SubmitApmMetrics = true,
				TotalBatchCount = batch.TotalBatchCount
			};
		}

		/// <summary>
		/// Adds a single <see cref="TransferPath"/> to the request.
		/// </summary>
		/// <param name="path">
		/// The path to transfer.
		/// </param>
		public void AddPath(TransferPath path)
		{
			if (path == null)
				throw new ArgumentNullException(nameof(path));

			// Only this single-path entry requires a non-empty SourcePath. AddPaths does not check
			// it, so paths added in bulk are not validated.
			if (string.IsNullOrEmpty(path.SourcePath))
				throw new ArgumentException(CoreStrings.SourcePathArgumentExceptionMessage, nameof(path));

			this.requestPaths.Add(path);
		}

		/// <summary>
		/// Adds a collection of <see cref="TransferPath"/> instances to the request.
		/// </summary>
		/// <param name="paths">
		/// The paths to transfer.
		/// </param>
		public void AddPaths(IEnumerable<TransferPath> paths)
		{
			if (paths == null)
				throw new ArgumentNullException(nameof(paths));

			// Null items are skipped, not rejected, and duplicates are kept. The sequence is
			// enumerated once while adding.
			foreach (var path in paths)
			{
				if (path != null)
				{
					this.requestPaths.Add(path);
				}
			}
		}

		/// <summary>
		/// Adds a collection of <see cref="TransferPath"/> instances from a <see cref="SerializedBatch"/>.
		/// </summary>
		/// <param name="batch">
		/// The loaded batch.
		/// </param>
		public void AddPaths(SerializedBatch batch)
		{
			if (batch == null)
				throw new ArgumentNullException(nameof(batch));

			// This reads and deserializes the whole batch file named by batch.File. Each DTO is
			// converted to a TransferPath as it is enumerated by AddPaths.
			var paths = JsonFileSerializer.Deserialize<SerializedPathsBatchDto>(batch.File).Paths.Select(TransferPathDto.ConvertToPath);
			this.AddPaths(paths);
		}

		/// <summary>
		/// Clears the request state.
		/// </summary>
		/// <remarks>
		/// All properties are reset to their default values and paths are cleared.
		/// </remarks>
		public void Clear()
		{
			// Reset properties to their defaults.
			this.Application = null;
			// Clear does not restore the constructor defaults. ClientRequestId and RetryStrategy
			// become null, Direction becomes None, and RemotePathsInUncFormat becomes false.
			// Callers must set these again before reusing the request.
			this.BatchNumber = 0;
			this.ClientRequestId = null;
			this.Context = null;
			this.Direction = TransferDirection.None;
			this.JobId = null;
			this.Name = "transfer-api";
			this.requestPaths.Clear();
			this.RemotePathsInUncFormat = false;
			this.RetryStrategy = null;
			this.SourcePathResolver = null;
			this.SubmitApmMetrics = true;
			this.Tag = null;
			this.TargetPath = null;
			this.TargetPathResolver = null;
			this.TotalBatchCount = 0;
		}

		/// <summary>
		/// Clears the transfer paths in the request.
		/// </summary>
		public void ClearPaths()
		{
			// Only the path list is emptied. Every other property, including the batch numbers, is
			// left untouched.
			this.requestPaths.Clear();
		}
	}
}
