namespace Relativity.Transfer
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;

	/// <summary>
	/// Represents a helper object for constructing a batch of path information based on a transfer path reader.
	/// </summary>
	public class SerializedBatchWriter
	{
		private readonly ITransferPathReader reader;

		private readonly ITransferLog transferLog;

		/// <summary>
		/// Initializes a new instance of the <see cref="SerializedBatchWriter"/> class.
		/// </summary>
		/// <param name="reader">The transfer path reader used to build the batch of data.</param>
		/// <param name="log">An object for tracking the processes state.</param>
		public SerializedBatchWriter(ITransferPathReader reader, ITransferLog log)
		{
			if (reader == null)
			{
				throw new ArgumentNullException(nameof(reader));
			}
            
			if (log == null)
			{
				throw new ArgumentNullException(nameof(log));
			}

			this.reader = reader;
			this.transferLog = log;
		}

		/// <summary>
		/// Write the paths to the batch serialization format.
		/// </summary>
		/// <param name="batchDirectory">The batch directory where the serialized batch information will be persisted.</param>
		/// <param name="localPaths">Represents whether the paths are considered local or not.</param>
		/// <param name="token">Represents the cancellation token for cancelling the async operation.</param>
		/// <returns>Returns a task of the async operation.</returns>
		public Task<SerializedPathsResult> WriteAsync(string batchDirectory, bool localPaths, CancellationToken token)
		{
			// The work runs on the thread pool and the token is passed to Task.Run, so a token
			// cancelled before the work starts cancels the task without reading.
			return Task.Run<SerializedPathsResult>(() =>
				{
					PathEnumeratorContext searchContext = new PathEnumeratorContext();
                    PathSearchStorage searchStorage = new PathSearchStorage(searchContext, new JsonFileSerializer(), this.transferLog, token)
                    {
                        BatchDirectory = batchDirectory,
                        LocalPaths = localPaths
                    };

					while (this.reader.Read())
					{
						// Checked before each record, so cancellation also ends a long read.
						token.ThrowIfCancellationRequested();

						TransferPathRecord record = this.reader.GetRecord();
						if (record != null)
						{
							// Every record must have a source path; the first one missing it ends
							// the whole batch with an exception.
							if (string.IsNullOrEmpty(record.SourcePath))
							{
								throw new TransferException(Relativity.Transfer.Resources.CoreStrings.TransferPathReaderSourcePathExceptionMessage, true);
							}

							searchStorage.Add(new TransferPath
							{
								Bytes = record.TotalBytes,
								SourcePath = record.SourcePath,
								SourcePathId = record.SourcePathId,
								Tag = record.Tag,
								TargetPath = record.TargetPath,
								TargetFileName = record.TargetFileName,
								PathAttributes = TransferPathAttributes.File
							});
						}
					}

					// The final save flushes whatever paths are still buffered after the reader is
					// exhausted.
					searchStorage.Save(true);

                    // Elapsed time is measured from when the storage started to now, using local
                    // time.
                    return new SerializedPathsResult(searchContext.SearchPaths, searchStorage.SerializedPaths, searchStorage.PathErrors, localPaths, DateTime.Now - searchStorage.StartTime);
				}, token);
		}
	}
}
