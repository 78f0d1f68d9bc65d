namespace Relativity.Transfer.Aspera
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using global::Aspera.Transfer;
	using Resources;
	using CoreStrings = Relativity.Transfer.Resources.CoreStrings;
	using EnumPolicy = global::Aspera.Transfer.Policy;

	/// <summary>
	/// Provides methods for interacting with the Aspera FASP Manager SDK the client uses.
	/// </summary>
	internal class AsperaFaspProxy : IAsperaFaspProxy, IDisposable
	{
		private readonly ITransferLog log;
		private readonly AsperaRuntime runtime;
		private readonly AsperaClientConfiguration configuration;
		private readonly IFileSystemService fileSystemService;

		private FaspManager faspManager;
		private bool disposed;
		/// <summary>
		/// The lock is static, so calls from all proxy instances are serialized, matching the
		/// single FaspManager returned by getInstance.
		/// </summary>
		private static readonly object SyncRoot = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="AsperaFaspProxy"/> class.
		/// </summary>
		/// <param name="log">An object for log management.</param>
		/// <param name="configuration">The client configuration.</param>
		/// <param name="fileSystemService">The file system service.</param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when the log, the configuration or the file system service is null.
		/// </exception>
		public AsperaFaspProxy(ITransferLog log, AsperaClientConfiguration configuration, IFileSystemService fileSystemService)
		{
			if (log == null)
			{
				throw new ArgumentNullException(nameof(log));
			}

			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			if (fileSystemService == null)
			{
				throw new ArgumentNullException(nameof(fileSystemService));
			}

			this.disposed = false;
			this.faspManager = null;

			this.log = log;
			this.configuration = configuration;
			this.fileSystemService = fileSystemService;
			this.runtime = new AsperaRuntime();
		}

		/// <summary>
		/// Disposes of this object's resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Adds a job-specific Aspera event listener to a managed Aspera session.
		/// </summary>
		/// <param name="sessionId">The session identfier.</param>
		/// <param name="listener">An Aspera event listener.</param>
		public void AddJobListener(Guid sessionId, FileTransferListener listener)
		{
			lock (SyncRoot)
			{
				this.CheckInternalState();
				this.faspManager.addJobListener(sessionId.ToString(), listener);
			}
		}

		/// <summary>
		/// Adds a source and destination path pair to an existing Aspera session.
		/// </summary>
		/// <param name="sessionId">The session identfier.</param>
		/// <param name="path">An investigated path source-destination pair.</param>
		/// <exception cref="ArgumentNullException">
		/// Thrown when the trasnfer path object is null.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// Thrown when either the source path or the destination path are empty.
		/// </exception>
		public void AddPersistentPath(Guid sessionId, TransferPath path)
		{
			if (path == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			if (string.IsNullOrEmpty(path.SourcePath))
			{
				throw new ArgumentException(CoreStrings.SourcePathArgumentExceptionMessage, nameof(path));
			}

			if (string.IsNullOrEmpty(path.TargetPath))
			{
				throw new ArgumentException(CoreStrings.TargetPathArgumentExceptionMessage, nameof(path));
			}

			lock (SyncRoot)
			{
				this.CheckInternalState();
				// Without an explicit target file name, the source file name is reused at the
				// target.
				string fileName = string.IsNullOrEmpty(path.TargetFileName) ? this.fileSystemService.GetFileName(path.SourcePath) : path.TargetFileName;
				string target;

				switch (path.Direction)
				{
					case TransferDirection.Upload:
						// Upload targets are remote, so they are joined with Unix separators;
						// other directions use local or UNC path rules.
						target = PathHelper.CombineUnix(path.TargetPath, fileName);
						break;
					default:
						target = this.fileSystemService.IsUncPath(path.TargetPath)
							? this.fileSystemService.CombineUnc(path.TargetPath, fileName)
							: this.fileSystemService.Combine(path.TargetPath, fileName);
						break;
				}

				// Re-entering the same monitor on the same thread is allowed, so this inner lock
				// adds no further exclusion.
				lock (SyncRoot)
				{
					this.faspManager.addSource(sessionId.ToString(), path.SourcePath, target);
				}
			}
		}

		/// <summary>
		/// Cancels a managed Aspera session.
		/// </summary>
		/// <param name="sessionId">The session identfier.</param>
		/// <param name="persistentSession">True if the session is persistent; otherwise false.</param>
		public void CancelTransfer(Guid sessionId, bool persistentSession)
		{
			lock (SyncRoot)
			{
				this.CheckInternalState();

				// A persistent session is cancelled with cancelTransfer, while any other session
				// goes through terminateTransfer.
				if (persistentSession)
				{
					this.faspManager.cancelTransfer(sessionId.ToString());
				}
				else
				{
					this.faspManager.terminateTransfer(sessionId.ToString());
				}
			}
		}

		/// <summary>
		/// Enables debugging logging for the Aspera SDK manager thread.
		/// </summary>
		/// <param name="value">A value indicating whether or not Aspera trace debugging is allowed.</param>
		public void DebugEnabled(bool value)
		{
			lock (SyncRoot)
			{
				this.CheckInternalState();
				this.faspManager.enableFaspDebug(value);
			}
		}

		/// <summary>
		/// Returns a list of the client-generated Aspera session identifiers.
		/// </summary>
		/// <returns>A list of strings representing the session identifiers.</returns>
		public IEnumerable<Guid> GetSessionIds()
		{
			lock (SyncRoot)
			{
				this.CheckInternalState();
				// Select is deferred, so Guid parsing runs when the caller enumerates, outside the
				// lock; a non-GUID session id throws at that point.
				return this.faspManager.getSessionIDList().Cast<string>().Select(x => new Guid(x));
			}
		}

		/// <summary>
		/// Gets the stats for a particular Aspera job.
		/// </summary>
		/// <param name="sessionId">The job ID.</param>
		/// <returns>The files stats.</returns>
		public SessionStats GetSessionStatistics(Guid sessionId)
		{
			lock (SyncRoot)
			{
				this.CheckInternalState();
				return this.faspManager.getSessionStats(sessionId.ToString());
			}
		}

		/// <summary>
		/// Sets up the Aspera SDK barebones for standard operation.
		/// </summary>
		/// <exception cref="TransferException">
		/// Thrown when the installation encounters an unrecoverable error preventing the Aspera runtime from being initialized.
		/// </exception>
		public void SetupRuntime()
		{
			// Double-checked initialization: the runtime is installed and the handler subscribed
			// at most once per proxy, even when called concurrently.
			if (this.faspManager == null)
			{
				lock (SyncRoot)
				{
					if (this.faspManager == null)
					{
						this.runtime.Install(this.configuration);
						this.faspManager = FaspManager.getInstance();
						// Completed transfers are kept until RemoveSession removes their
						// references, so their statistics can still be read after completion.
						this.faspManager.AutoRemoveCompletedTransferReferences = false;
						AppDomain.CurrentDomain.UnhandledException += this.OnAsperaUnhandledException;
					}
				}
			}
		}

		/// <summary>
		/// Instructs Aspera to lock a persistent Aspera FASP session.
		/// </summary>
		/// <param name="sessionId">The session identifier.</param>
		/// <exception cref="TransferException">
		/// Thrown when no session is found.
		/// </exception>
		public void LockPersistentSession(Guid sessionId)
		{
			lock (SyncRoot)
			{
				try
				{
					this.CheckInternalState();
					this.faspManager.lockPersistentSession(sessionId.ToString());
				}
				catch (FaspManagerException ex)
				{
					// The SDK exception becomes a TransferException whose fatal flag depends on
					// the message check in IsFatalFaspException.
					throw new TransferException(string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaClientFaspManagerExceptionMessage, ex.Message), AsperaErrorHelper.IsFatalFaspException(ex));
				}
			}
		}

		/// <summary>
		/// Removes a job-specific Aspera event listener to a managed Aspera session.
		/// </summary>
		/// <param name="sessionId">The session identifier.</param>
		/// <param name="listener">An Aspera event listener.</param>
		public void RemoveJobListener(Guid sessionId, FileTransferListener listener)
		{
			lock (SyncRoot)
			{
				this.CheckInternalState();
				this.faspManager.removeJobListener(sessionId.ToString(), listener);
			}
		}

		/// <summary>
		/// Removes an Aspera session from the SDK manager for reuse.
		/// </summary>
		/// <param name="sessionId">The session identifier.</param>
		public void RemoveSession(Guid sessionId)
		{
			lock (SyncRoot)
			{
				this.CheckInternalState();
				this.faspManager.removeTransferReference(sessionId.ToString());
			}
		}

		/// <summary>
		/// Sets the rate of throughput for a running watched Aspera session.
		/// </summary>
		/// <param name="sessionId">The session identifier.</param>
		/// <param name="targetRateKbps">The desired target rate.</param>
		/// <param name="minRateKbps">The desired minimum rate.</param>
		/// <param name="policy">The desired Aspera bandwidth policy.</param>
		public void SetRate(Guid sessionId, int targetRateKbps, int minRateKbps, EnumPolicy policy)
		{
			lock (SyncRoot)
			{
				this.CheckInternalState();
				this.faspManager.setRate(sessionId.ToString(), targetRateKbps, minRateKbps, policy);
			}
		}

		/// <summary>
		/// Instructs Aspera to start a new FASP session.
		/// </summary>
		/// <param name="order">The job order.</param>
		/// <param name="jobId">An identifier for the job.</param>
		/// <param name="transferRetryCount">The number of retries this job can support.</param>
		/// <param name="listener">The Aspera listener.</param>
		/// <returns>The session identifier.</returns>
		public Guid StartTransfer(JobOrder order, Guid jobId, int transferRetryCount, FileTransferListener listener)
		{
			lock (SyncRoot)
			{
				this.CheckInternalState();
				return new Guid(this.faspManager.startTransfer(order, jobId, transferRetryCount, listener));
			}
		}

		#region Helpers

		/// <summary>
		/// Verifies that the internal state of this object is legal for calling methods.
		/// </summary>
		/// <exception cref="TransferException">
		/// Thrown when the FASP manager has not been initalized.
		/// </exception>
		/// <exception cref="ObjectDisposedException">
		/// Thrown when the instance has been disposed.
		/// </exception>
		private void CheckInternalState()
		{
			// The disposed check comes first, so a disposed proxy reports ObjectDisposedException
			// rather than "not initialized".
			if (this.disposed)
			{
				throw new ObjectDisposedException(AsperaStrings.FaspProxyDisposedExceptionMessage);
			}

			if (this.faspManager == null)
			{
				throw new TransferException(AsperaStrings.FaspProxyNotInitializedExceptionMessage);
			}
		}

		/// <summary>
		/// Logs an unhandled Aspera exception thrown.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">The event arguments.</param>
		private void OnAsperaUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			switch (e.ExceptionObject)
			{
				case FaspManagerException fme:
					this.log.LogError(fme, "The Aspera FASP manager threw an unhandled exception.");
					break;
				case Exception ex:
					this.log.LogError(ex, "An unhandled exception was thrown.");
					break;
				default:
					this.log.LogError("An unknown unhandled exception was thrown.");
					break;
			}
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">A value indicating whether or not the object should release managed objects.</param>
		private void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}

			if (disposing)
			{
				lock (SyncRoot)
				{
					// Only the reference is cleared; the shared FaspManager instance itself is not
					// shut down.
					this.faspManager = null;
				}

				AppDomain.CurrentDomain.UnhandledException -= this.OnAsperaUnhandledException;
			}

			this.disposed = true;
		}

		#endregion
	}
}
