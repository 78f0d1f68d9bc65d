namespace Relativity.Transfer.Aspera
{
	using System;
	using System.Collections.Concurrent;
	using System.Threading;
	using System.Threading.Tasks;

	using global::Aspera.Transfer;

	/// <summary>
	/// Encapsulates an Aspera event.
	/// </summary>
	internal class AsperaEvent
	{
		/// <summary>
		/// The Aspera transfer event.
		/// </summary>
		public TransferEvent TransferEvent;
		/// <summary>
		/// The Aspera accompanying session statistics.
		/// </summary>
		public SessionStats SessionStats;
		/// <summary>
		/// The Aspera accompanying file statistics.
		/// </summary>
		public FileStats FileStats;

		/// <summary>
		/// Initializes a new instance of the <see cref="AsperaEvent"/> class.
		/// </summary>
		/// <param name="transferEvent">The Aspera transfer event.</param>
		/// <param name="sessionStats">The Aspera accompanying session statistics.</param>
		/// <param name="fileStats">The Aspera accompanying file statistics.</param>
		public AsperaEvent(TransferEvent transferEvent, SessionStats sessionStats, FileStats fileStats)
		{
			this.TransferEvent = transferEvent;
			this.SessionStats = sessionStats;
			this.FileStats = fileStats;
		}
	}

	/// <summary>
	/// Provides methods for handling events from the Aspera SDK.
	/// </summary>
	internal class AsperaEventListener : FileTransferListener, IDisposable
	{
		private readonly IAsperaEventHandler asperaEventHandler;
		private readonly Task eventHandlerTask;

		private bool shouldListen;

		/// <summary>
		/// Events are queued so the SDK callback thread only enqueues and never waits on the
		/// handler.
		/// </summary>
		private readonly ConcurrentQueue<AsperaEvent> unhandledEvents = new ConcurrentQueue<AsperaEvent>();
		private int noEventsWaitTime = 100;

		/// <summary>
		/// Initializes a new instance of the <see cref="AsperaEventListener"/> class.
		/// </summary>
		/// <param name="token">The transfer cancellation token.</param>
		/// <param name="eventHandler">The client that handles events processed here.</param>
		public AsperaEventListener(CancellationToken token, IAsperaEventHandler eventHandler)
		{
			this.shouldListen = true;
			// The task starts before asperaEventHandler is assigned; a queued event is handled
			// only after this constructor has finished setting that field.
			this.eventHandlerTask = Task.Run(() => this.HandleEvents(token), token);
			this.asperaEventHandler = eventHandler;
		}

		/// <summary>
		/// Handles events from the Aspera SDK.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		private void HandleEvents(CancellationToken token)
		{
			// Because && binds tighter than ||, the loop keeps draining queued events after
			// cancellation or StopListening, and exits only once the queue is empty.
			while (!token.IsCancellationRequested && this.shouldListen || this.unhandledEvents.Count > 0)
			{
				if (this.unhandledEvents.TryDequeue(out AsperaEvent asperaEvent))
				{
					this.asperaEventHandler.HandleEvent(asperaEvent);
				}
				else
				{
					// With no events, the loop polls every noEventsWaitTime milliseconds (100)
					// instead of blocking.
					Thread.Sleep(this.noEventsWaitTime);
				}
			}
		}

		/// <summary>
		/// Represents the listener method for handling Aspera transfer events and progress.
		/// </summary>
		/// <param name="transferEvent">The Aspera transfer event.</param>
		/// <param name="sessionStats">The event session statistics.</param>
		/// <param name="fileStats">The event file statistics.</param>
		public void fileSessionEvent(TransferEvent transferEvent, SessionStats sessionStats, FileStats fileStats)
		{
			// This lowercase name is the SDK listener callback, so it must keep this signature; it
			// may be called on SDK threads.
			this.unhandledEvents.Enqueue(new AsperaEvent(transferEvent, sessionStats, fileStats));
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public void Dispose()
		{
			// Dispose does not wait for the handler task; events already queued are still drained
			// in the background.
			this.shouldListen = false;
		}

		/// <summary>
		/// Stops listening for Aspera events.
		/// </summary>
		/// <param name="timeout">The amount of time to wait before forcibly stopping events from being handled.</param>
		public void StopListening(TimeSpan timeout)
		{
			this.shouldListen = false;

			if (this.eventHandlerTask.IsCompleted)
			{
				return;
			}

			// The wait is limited by the timeout and the result is ignored, so handling may still
			// be running after this returns.
			this.eventHandlerTask.Wait((int)timeout.TotalMilliseconds);
		}
	}
}
