// Stands in for the Aspera SDK's job order, listener contract, statistics, enums and exception (namespace Aspera.Transfer).
using System;
using System.Collections.Generic;

namespace Aspera.Transfer
{
	/// <summary>What a session transfers: source and destination pairs; a persistent session also takes sources after it started.</summary>
	public sealed class JobOrder
	{
		public bool Persistent { get; set; }

		public IList<KeyValuePair<string, string>> Sources { get; } = new List<KeyValuePair<string, string>>();
	}

	/// <summary>Receives a session's events, on the session's own thread.</summary>
	public interface FileTransferListener
	{
		void fileSessionEvent(TransferEvent transferEvent, SessionStats sessionStats, FileStats fileStats);
	}

	public enum TransferEvent
	{
		SESSION_STARTED,
		FILE_STARTED,
		FILE_DONE,
		FILE_FAILED,
		SESSION_DONE,
		SESSION_FAILED
	}

	public enum FileState
	{
		FILE_STATE_DONE,
		FILE_STATE_SKIPPED,
		FILE_STATE_IGNORED,
		FILE_STATE_FAILED
	}

	public enum Policy
	{
		FAIR,
		FIXED,
		HIGH,
		LOW
	}

	public sealed class SessionStats
	{
		public int ErrorCode { get; internal set; }

		public string ErrorDescription { get; internal set; }
	}

	/// <summary>One file of a session: <see cref="name"/> is its source path.</summary>
	public sealed class FileStats
	{
		public string name { get; internal set; }

		public FileState state { get; internal set; }

		public int errCode { get; internal set; }

		public string errDescription { get; internal set; }
	}

	public class FaspManagerException : Exception
	{
		public FaspManagerException(string message)
			: base(message)
		{
		}
	}
}
