using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Relativity.Transfer.Dto;
using CoreStrings = Relativity.Transfer.Resources.CoreStrings;

namespace Relativity.Transfer
{
  /// <summary>
  /// Represents a path searcher that stores the batch directory paths
  /// </summary>
  internal class PathSearchStorage : IPathSearchStorage
  {
    /// <summary>
    /// Batch numbers start at 1, so the first file is "transfer-batch-1.json".
    /// </summary>
    private const string FileNameTemplate = "transfer-batch-{0}.json";

    /// <summary>
    /// The lock.
    /// </summary>
    private static readonly object SyncRoot = new object();

    /// <summary>
    /// This lock is static, so every PathSearchStorage instance waits on it, not just the one being
    /// used.
    /// </summary>
    private readonly CancellationToken cancellationToken;
    private readonly ITransferLog transferLog;
    private readonly PathEnumeratorContext context;

    /// <summary>
    /// Holds the paths of the current batch only; Save empties it after each batch file is written.
    /// </summary>
    private readonly ConcurrentBag<TransferPath> paths = new ConcurrentBag<TransferPath>();
    private readonly ConcurrentBag<SerializedBatch> serializedBatches = new ConcurrentBag<SerializedBatch>();


    /// <summary>
    /// Both limits are read once in the constructor, so later changes to GlobalSettings do not
    /// apply to an instance that already exists.
    /// </summary>
    private readonly long maxBytesPerBatch;
    private readonly long maxFilesPerBatch;

    /// <summary>
    /// The batched totals count the current batch only and are reset by Save; the other totals keep
    /// adding up across all batches.
    /// </summary>
    private long totalBatchedBytes;
    private int totalBatchedDirectories;
    private long totalBatchedFiles;
    private long totalBytes;
    private long totalFiles;
    private int totalDirectories;
    private string batchDirectory;
    private bool batchEnabled;
    private DateTime startTime;
    private readonly IFileSerializer serializer;

    /// <summary>
    /// Initializes a new instance of the <see cref="PathSearchStorage"/> class.
    /// </summary>
    /// <param name="context">
    /// The path enumeration context which instructing running requirements.
    /// </param>
    /// <param name="serializer">
    /// The serializer to use when serializing/deserializing the batches.
    /// </param>
    /// <param name="log">
    /// The transfer log instance.
    /// </param>
    public PathSearchStorage(PathEnumeratorContext context, IFileSerializer serializer, ITransferLog log)
      : this(context, serializer, log, CancellationToken.None)
    {
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="PathSearchStorage"/> class.
    /// </summary>
    /// <param name="context">
    /// The path enumeration context which instructing running requirements.
    /// </param>
    /// <param name="serializer">
    /// The serializer to use when serializing/deserializing the batches.
    /// </param>
    /// <param name="log">
    /// The transfer log instance.
    /// </param>
    /// <param name="token">
    /// The cancel token.
    /// </param>
    public PathSearchStorage(PathEnumeratorContext context, IFileSerializer serializer, ITransferLog log, CancellationToken token)
    {
      if (context == null)
      {
        throw new ArgumentNullException(nameof(context));
      }

      if (serializer == null)
      {
        throw new ArgumentNullException(nameof(serializer));
      }

      if (log == null)
      {
        throw new ArgumentNullException(nameof(log));
      }

      this.context = context;
      this.serializer = serializer;
      this.transferLog = log;
      this.cancellationToken = token;

      this.BatchDirectory = null;
      this.LocalPaths = true;
      this.PathErrors = new ConcurrentBag<ErrorPath>();
      this.totalBatchedBytes = 0;
      this.totalBatchedDirectories = 0;
      this.totalBatchedFiles = 0;
      this.totalBytes = 0;
      this.totalDirectories = 0;
      this.totalFiles = 0;
      this.maxBytesPerBatch = GlobalSettings.Instance.MaxBytesPerBatch;
      this.maxFilesPerBatch = GlobalSettings.Instance.MaxFilesPerBatch;
    }

    /// <summary>
    /// Gets or sets the batch directory.
    /// </summary>
    public string BatchDirectory
    {
      get
      {
        lock (SyncRoot)
        {
          return this.batchDirectory;
        }
      }

      set
      {
        lock (SyncRoot)
        {
          this.batchDirectory = value;
          // Batches are written to files only when a directory is set; with a null or empty
          // directory Add never triggers a save.
          this.batchEnabled = !string.IsNullOrEmpty(value);
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the paths are local or not.
    /// </summary>
    public bool LocalPaths { get; set; }

    /// <summary>
    /// Gets a collection containing the paths that contained errors.
    /// </summary>
    public ConcurrentBag<ErrorPath> PathErrors { get; }

    /// <summary>
    /// Gets the collection of paths that have been enumerated and not serialized to batch files yet.
    /// </summary>
    public ConcurrentBag<TransferPath> Paths => this.paths;

    /// <summary>
    /// Gets the collection of batch files that have been serialized.
    /// </summary>
    public ConcurrentBag<SerializedBatch> SerializedPaths => this.serializedBatches;

    /// <summary>
    /// Gets or sets the path enumeration start time.
    /// </summary>
    public DateTime StartTime
    {
      get
      {
        lock (SyncRoot)
        {
          return this.startTime;
        }
      }

      set
      {
        lock (SyncRoot)
        {
          this.startTime = value;
        }
      }
    }

    /// <summary>
    /// Gets the total number of bytes serialized to batch files.
    /// </summary>
    public long TotalBatchedBytes => Interlocked.CompareExchange(ref this.totalBatchedBytes, 0, 0);

    /// <summary>
    /// Gets the total number of directories serialized to batch files.
    /// </summary>
    public int TotalBatchedDirectories => Interlocked.CompareExchange(ref this.totalBatchedDirectories, 0, 0);

    /// <summary>
    /// Gets the total number of files serialized to batch files.
    /// </summary>
    public long TotalBatchedFiles => Interlocked.CompareExchange(ref this.totalBatchedFiles, 0, 0);

    /// <summary>
    /// Gets the total number of bytes.
    /// </summary>
    public long TotalBytes => Interlocked.CompareExchange(ref this.totalBytes, 0, 0);

    /// <summary>
    /// Gets the total number of directories.
    /// </summary>
    public int TotalDirectories => Interlocked.CompareExchange(ref this.totalDirectories, 0, 0);

    /// <summary>
    /// Gets the total number of files.
    /// </summary>
    public long TotalFiles => Interlocked.CompareExchange(ref this.totalFiles, 0, 0);

    /// <summary>
    /// Gets the file name to use for storing batch paths.
    /// </summary>
    /// <param name="batchNumber">
    /// The batch number used for naming.
    /// </param>
    /// <returns>
    /// The file name that should be used by the provided path serializer identifying the file this path need to be stored in.
    /// </returns>
    public static string GetBatchFileName(int batchNumber)
    {
      return string.Format(CultureInfo.InvariantCulture, FileNameTemplate, batchNumber);
    }

    /// <summary>
    /// Adds the transfer path to the collection, saving the current batch first when its limits are reached.
    /// </summary>
    /// <param name="path">
    /// The transfer path to add to the collection.
    /// </param>
    public void Add(TransferPath path)
    {
      if (path == null)
      {
        throw new ArgumentNullException(nameof(path));
      }

      if (string.IsNullOrEmpty(path.SourcePath))
      {
        throw new ArgumentException(CoreStrings.SourcePathArgumentExceptionMessage, nameof(path));
      }

      lock (SyncRoot)
      {
        // Only performs this check if batching is enabled.
        if (this.ShouldDumpPathsToFile())
        {
          this.Save(false);
        }

        // Order follows the running file count, so a file gets its place in the sequence of files.
        // A directory that follows a file gets the same Order as that file's successor, because
        // directories do not move the file count.
        path.Order = System.Convert.ToInt32(this.TotalFiles) + 1;
        this.paths.Add(path);
        if (path.PathAttributes.HasFlag(TransferPathAttributes.File))
        {
          this.totalBatchedBytes += path.Bytes;
          this.totalBatchedFiles++;
          this.totalBytes += path.Bytes;
          this.totalFiles++;
        }
        else if (path.PathAttributes.HasFlag(TransferPathAttributes.Directory))
        {
          this.totalBatchedDirectories++;
          this.totalDirectories++;
        }
      }
    }

    /// <summary>
    /// Adds the transfer path to the collection when it is valid; otherwise, records the path error.
    /// </summary>
    /// <param name="path">
    /// The transfer path to add to the collection.
    /// </param>
    /// <param name="validationResult">
    /// The path validation result instance that states if the path is ValidDestination and if the source is ValidSource.
    /// </param>
    public void Add(TransferPath path, PathValidationResult validationResult)
    {
      var status = validationResult.Status;

      if (status == PathValidationStatus.Valid)
      {
        this.Add(path);
      }
      else
      {
        // Invalid paths never reach the batch; they only end up in PathErrors. validationResult
        // must not be null.
        this.PathErrors.Add(validationResult.CreatesErrorPath());
      }
      
    }

    /// <summary>
    /// Increments the total number of directories.
    /// </summary>
    public void IncrementDirectoryCount()
    {
      lock (SyncRoot)
      {
        // Counts a directory that is not added as a path, so it changes the totals without adding
        // a batch entry.
        this.totalBatchedDirectories++;
        this.totalDirectories++;
      }
    }

    /// <summary>
    /// Save the collection to a file
    /// </summary>
    /// <param name="completed">
    /// if set to <c>true</c> then no more batches will be saved.
    /// </param>
    public void Save(bool completed)
    {
      lock (SyncRoot)
      {
        var batchCount = this.serializedBatches.Count;
        // An empty batch is skipped only after at least one batch exists, so a search that finds
        // nothing still writes batch 1.
        if (this.TotalBatchedFiles == 0L && this.TotalBatchedDirectories == 0 && batchCount > 0)
        {
          return; // nothing to save so we won't create a batch record.
        }

        // A snapshot of the bag is sorted by Order, because a ConcurrentBag does not keep the
        // order in which items were added.
        var transferPathDtos = this.paths.ToList().OrderBy(x => x.Order).Select(TransferPathDto.ConvertToDto).ToList();
        var batchNumber = batchCount + 1;

        var transferPathsBatchDto = new SerializedPathsBatchDto
        {
          BatchNumber = batchNumber,
          LocalPaths = this.LocalPaths,
          MinSourcePathId = transferPathDtos.Count > 0 ? transferPathDtos.Min(x => x.SourcePathId ?? 0) : 0,
          MaxSourcePathId = transferPathDtos.Count > 0 ? transferPathDtos.Max(x => x.SourcePathId ?? 0) : 0,
          TotalBatchCount = batchNumber,
          TotalByteCount = this.TotalBatchedBytes,
          TotalDirectoryCount = this.TotalBatchedDirectories,
          TotalFileCount = this.TotalBatchedFiles
        };

        transferPathsBatchDto.Paths.AddRange(transferPathDtos);

        var fileName = GetBatchFileName(batchNumber);
        var filePath = Path.Combine(this.BatchDirectory, fileName);

        var serializedBatch = new SerializedBatch
        {
          BatchNumber = transferPathsBatchDto.BatchNumber,
          File = filePath,
          LocalPaths = transferPathsBatchDto.LocalPaths,
          MinSourcePathId = transferPathsBatchDto.MinSourcePathId,
          MaxSourcePathId = transferPathsBatchDto.MaxSourcePathId,
          TotalBatchCount = batchNumber,
          TotalByteCount = transferPathsBatchDto.TotalByteCount,
          TotalDirectoryCount = transferPathsBatchDto.TotalDirectoryCount,
          TotalFileCount = transferPathsBatchDto.TotalFileCount
        };

        // The batch is recorded before serialization, so if the write throws, the batch is still
        // counted and the paths are not cleared.
        this.serializedBatches.Add(serializedBatch);

        this.serializer.Serialize(transferPathsBatchDto, filePath);

        this.transferLog.LogInformation("Serialized the '{BatchFile}' batch file. Batch number: {BatchNumber}, " +
                                        "Total batch count: {TotalBatchCount}, Total file count: {TotalFileCount:n0}, " +
                                        "Total byte count: {TotalByteCount:n0}, Total directory count: {TotalDirectoryCount:n0}, " +
                                        "Min source path id: {MinSourcePathId}, Max source path id: {MaxSourcePathId}",
          fileName, transferPathsBatchDto.BatchNumber, transferPathsBatchDto.TotalBatchCount,
          transferPathsBatchDto.TotalFileCount, transferPathsBatchDto.TotalByteCount,
          transferPathsBatchDto.TotalDirectoryCount, transferPathsBatchDto.MinSourcePathId,
          transferPathsBatchDto.MaxSourcePathId);


        // Earlier files are re-written when the run is completed, or after every batch if
        // SyncBatchTotals is set; otherwise they keep the count they had when they were written.
        if (completed || this.context.SyncBatchTotals)
        {
          this.SynchBatchTotals(batchNumber);
        }

        // A copy is published so that subscribers do not see the later TotalBatchCount changes
        // made to the stored batch.
        var batchInfo = serializedBatch.DeepCopy();
        while (this.paths.IsEmpty == false)
        {
          this.paths.TryTake(out TransferPath _);
        }
        
        // Only the per-batch counters are reset; the overall totals keep running for the whole
        // search.
        Interlocked.Exchange(ref this.totalBatchedBytes, 0);
        Interlocked.Exchange(ref this.totalBatchedDirectories, 0);
        Interlocked.Exchange(ref this.totalBatchedFiles, 0);

        this.context.PublishSerializedPaths(batchInfo);
      }
    }

    private void SynchBatchTotals(int totalBatchCount)
    {
      // There's no need to change the last file since it came from the generated dto.
      // Also there will not be any files to synch if the serialized batches yet.
      if (totalBatchCount == 1)
      {
        return;
      }

      var stopwatch = Stopwatch.StartNew();
      // Each file gets up to 3 retries after the first try, so 4 attempts in all, spaced by the
      // fixed-time strategy.
      IRetryStrategy retryStrategy = RetryStrategies.CreateFixedTimeStrategy(3.0);
      Parallel.ForEach(
        this.serializedBatches,
        new ParallelOptions { CancellationToken = this.cancellationToken, MaxDegreeOfParallelism = Environment.ProcessorCount },
        () => 0,
        (existingBatch, loopState, localCount) =>
          {
            // Stop prevents new iterations from starting, but the current batch is still
            // processed. The cancellation token passed to ParallelOptions can also stop the loop
            // with an OperationCanceledException.
            if (this.cancellationToken.IsCancellationRequested)
            {
              loopState.Stop();
            }

            // The stored batch includes the one just saved, so its file is read and written again
            // with the same count.
            existingBatch.TotalBatchCount = totalBatchCount;
            Policy
              .Handle<Exception>()
              .WaitAndRetry(
                retryCount: 3,
                sleepDurationProvider: retryStrategy.Calculation,
                onRetry: (exception, timespan) =>
                  {
                    this.transferLog.LogError(
                      exception,
                      "Failed to update and re-serialize the '{File}' batch file.",
                      new object[] { existingBatch.File });
                  })
              .Execute(
                ct =>
                  {
                    // Each file is read, changed and written back as a whole, so a retry starts
                    // over from the file on disk.
                    var batchInfo = this.serializer.Deserialize<SerializedPathsBatchDto>(existingBatch.File);
                    batchInfo.TotalBatchCount = totalBatchCount;
                    this.serializer.Serialize(batchInfo, existingBatch.File);
                  },
                this.cancellationToken);

            // The thread-local counter is not used, so the local-init and local-finally delegates
            // do nothing.
            return 0;
          },
        (
          i =>
            {
            }));

      stopwatch.Stop();
      this.transferLog.LogInformation("Successfully re-serialized all batch files. Elapsed: " + stopwatch.Elapsed);
    }

    /// <summary>
    /// Determines whether the enumerated paths should be saved to a batch file.
    /// </summary>
    /// <returns>
    ///   <c>true</c> if batching is enabled and a batch limit has been reached; otherwise, <c>false</c>.
    /// </returns>
    private bool ShouldDumpPathsToFile()
    {
      return this.batchEnabled && (this.IsMaxBytesPerBatchExceeded() || this.IsTotalPathsPerBatchExceeded());
    }

    /// <summary>Determines whether the maximum number of paths allowed per batch has been exceeded.</summary>
    /// <returns>
    ///   <c>true</c> if the maximum number of paths allowed per batch have been exceeded; otherwise, <c>false</c>.
    /// </returns>
    private bool IsTotalPathsPerBatchExceeded()
    {
      if (this.totalBatchedFiles + this.totalBatchedDirectories < this.maxFilesPerBatch)
      {
        return false;
      }

      return true;
    }

    /// <summary>Determines whether the maximum number of bytes allowed per batch has been exceeded.</summary>
    /// <returns>
    ///   <c>true</c> if the maximum number of bytes allowed per batch have been exceeded; otherwise, <c>false</c>.
    /// </returns>
    private bool IsMaxBytesPerBatchExceeded()
    {
      if (this.totalBatchedBytes < this.maxBytesPerBatch)
      {
        return false;
      }

      return true;
    }
  }
}
