// Stands in for the Aspera SDK's transfer manager (Aspera.Transfer.FaspManager): each session copies its sources to local destinations on its own thread and reports to its listeners.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Aspera.Transfer
{
	public sealed class FaspManager
	{
		// Error codes as the library's AsperaErrorCodes lists them.
		private const int NoSuchFile = 4;
		private const int NoPermissions = 5;
		private const int DiskWrite = 36;
		private const int SomeFiles = 27;
		private const int UserCancel = 28;
		private const int PathTooLong = 55;

		private static readonly FaspManager Instance = new FaspManager();

		private readonly object syncRoot = new object();
		private readonly List<Session> sessions = new List<Session>();
		private bool debug;

		private FaspManager()
		{
		}

		public bool AutoRemoveCompletedTransferReferences { get; set; } = true;

		public static FaspManager getInstance() => Instance;

		public void enableFaspDebug(bool value) => this.debug = value;

		public string startTransfer(JobOrder order, Guid jobId, int transferRetryCount, FileTransferListener listener)
		{
			if (order == null)
			{
				throw new ArgumentNullException(nameof(order));
			}

			var session = new Session(Guid.NewGuid().ToString(), jobId, Math.Max(0, transferRetryCount));
			foreach (KeyValuePair<string, string> source in order.Sources)
			{
				session.Sources.Add(source);
			}

			if (!order.Persistent)
			{
				session.Sources.CompleteAdding();
			}

			if (listener != null)
			{
				session.Listeners.Add(listener);
			}

			lock (this.syncRoot)
			{
				this.sessions.Add(session);
			}

			new Thread(() => this.Run(session)) { IsBackground = true, Name = "fasp-" + session.Id }.Start();
			return session.Id;
		}

		public void addSource(string sessionId, string source, string destination)
		{
			Session session = this.Find(sessionId);
			if (session.Completed || session.Sources.IsAddingCompleted)
			{
				throw new FaspManagerException("Transfer already completed or locked: " + sessionId);
			}

			session.Sources.Add(new KeyValuePair<string, string>(source, destination));
		}

		public void lockPersistentSession(string sessionId)
		{
			Session session = this.Find(sessionId);
			if (session.Completed)
			{
				throw new FaspManagerException("Transfer already completed: " + sessionId);
			}

			if (!session.Sources.IsAddingCompleted)
			{
				session.Sources.CompleteAdding();
			}
		}

		public void cancelTransfer(string sessionId) => this.Find(sessionId).Cancellation.Cancel();

		public void terminateTransfer(string sessionId) => this.Find(sessionId).Cancellation.Cancel();

		public void setRate(string sessionId, int targetRateKbps, int minRateKbps, Policy policy)
		{
			if (targetRateKbps <= 0 || minRateKbps < 0 || minRateKbps > targetRateKbps)
			{
				throw new FaspManagerException("Invalid rate: target " + targetRateKbps + " kbps, minimum " + minRateKbps + " kbps.");
			}

			// A local copy has no wire to pace; the rate is kept with the session.
			Session session = this.Find(sessionId);
			session.TargetRateKbps = targetRateKbps;
			session.MinRateKbps = minRateKbps;
			session.Policy = policy;
		}

		public ArrayList getSessionIDList()
		{
			lock (this.syncRoot)
			{
				return new ArrayList(this.sessions.Select(x => x.Id).ToList());
			}
		}

		public SessionStats getSessionStats(string sessionId) => this.Find(sessionId).Stats;

		public void addJobListener(string sessionId, FileTransferListener listener)
		{
			Session session = this.Find(sessionId);
			lock (session.Listeners)
			{
				session.Listeners.Add(listener);
			}
		}

		public void removeJobListener(string sessionId, FileTransferListener listener)
		{
			Session session = this.Find(sessionId);
			lock (session.Listeners)
			{
				session.Listeners.Remove(listener);
			}
		}

		public void removeTransferReference(string sessionId)
		{
			lock (this.syncRoot)
			{
				this.sessions.RemoveAll(x => x.Id == sessionId);
			}
		}

		private Session Find(string sessionId)
		{
			lock (this.syncRoot)
			{
				return this.sessions.FirstOrDefault(x => x.Id == sessionId) ?? throw new FaspManagerException("No such session: " + sessionId);
			}
		}

		private void Run(Session session)
		{
			this.Raise(session, TransferEvent.SESSION_STARTED, null);
			int failed = 0;
			try
			{
				foreach (KeyValuePair<string, string> pair in session.Sources.GetConsumingEnumerable(session.Cancellation.Token))
				{
					var file = new FileStats { name = pair.Key };
					this.Raise(session, TransferEvent.FILE_STARTED, file);
					this.Copy(session, pair.Key, pair.Value, file);
					if (file.state == FileState.FILE_STATE_FAILED)
					{
						failed++;
					}

					this.Raise(session, file.state == FileState.FILE_STATE_FAILED ? TransferEvent.FILE_FAILED : TransferEvent.FILE_DONE, file);
				}
			}
			catch (OperationCanceledException)
			{
			}

			if (session.Cancellation.IsCancellationRequested)
			{
				session.Stats.ErrorCode = UserCancel;
				session.Stats.ErrorDescription = "Cancelled by user";
			}
			else if (failed > 0)
			{
				session.Stats.ErrorCode = SomeFiles;
				session.Stats.ErrorDescription = failed + " file(s) failed";
			}

			session.Completed = true;
			this.Raise(session, session.Stats.ErrorCode == 0 ? TransferEvent.SESSION_DONE : TransferEvent.SESSION_FAILED, null);
			if (this.AutoRemoveCompletedTransferReferences)
			{
				this.removeTransferReference(session.Id);
			}
		}

		private void Copy(Session session, string source, string destination, FileStats file)
		{
			for (int attempt = 0; ; attempt++)
			{
				try
				{
					if (!File.Exists(source))
					{
						this.Fail(file, NoSuchFile, "No such file or directory");
						return;
					}

					string folder = Path.GetDirectoryName(destination);
					if (!string.IsNullOrEmpty(folder))
					{
						Directory.CreateDirectory(folder);
					}

					File.Copy(source, destination, true);
					file.state = FileState.FILE_STATE_DONE;
					return;
				}
				catch (UnauthorizedAccessException ex)
				{
					this.Fail(file, NoPermissions, ex.Message);
					return;
				}
				catch (PathTooLongException ex)
				{
					this.Fail(file, PathTooLong, ex.Message);
					return;
				}
				catch (IOException ex) when (attempt < session.RetryCount)
				{
					this.Trace(session, "retry " + source + ": " + ex.Message);
				}
				catch (IOException ex)
				{
					this.Fail(file, DiskWrite, ex.Message);
					return;
				}
			}
		}

		private void Fail(FileStats file, int code, string description)
		{
			file.state = FileState.FILE_STATE_FAILED;
			file.errCode = code;
			file.errDescription = description;
		}

		private void Raise(Session session, TransferEvent transferEvent, FileStats file)
		{
			this.Trace(session, transferEvent + " " + file?.name);
			FileTransferListener[] listeners;
			lock (session.Listeners)
			{
				listeners = session.Listeners.ToArray();
			}

			foreach (FileTransferListener listener in listeners)
			{
				listener.fileSessionEvent(transferEvent, session.Stats, file);
			}
		}

		private void Trace(Session session, string message)
		{
			if (this.debug)
			{
				System.Diagnostics.Trace.WriteLine("fasp " + session.JobId + "/" + session.Id + ": " + message);
			}
		}

		private sealed class Session
		{
			public Session(string id, Guid jobId, int retryCount)
			{
				this.Id = id;
				this.JobId = jobId;
				this.RetryCount = retryCount;
			}

			public string Id { get; }

			public Guid JobId { get; }

			public int RetryCount { get; }

			public BlockingCollection<KeyValuePair<string, string>> Sources { get; } = new BlockingCollection<KeyValuePair<string, string>>();

			public List<FileTransferListener> Listeners { get; } = new List<FileTransferListener>();

			public CancellationTokenSource Cancellation { get; } = new CancellationTokenSource();

			public SessionStats Stats { get; } = new SessionStats();

			public volatile bool Completed;

			public int TargetRateKbps;

			public int MinRateKbps;

			public Policy Policy;
		}
	}
}
