using System;
using System.Threading;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>Instance of a single transfer instance</summary>
	public class TransferEngineJob : TransferJobBase
	{
		private readonly ITransferPathCommand command;

		private readonly IRemotePathResolver remoteSourcePathResolver;

		private readonly IRemotePathResolver remoteTargetPathResolver;

		private TransferEngine engine;

		private TransferResult transferResult;

		/// <summary>Initializes a new instance of the <see cref="TransferEngineJob" /> class.</summary>
		/// <param name="log">The transfer log</param>
		/// <param name="request">The transfer request</param>
		/// <param name="service">The transfer job service</param>
		/// <param name="configuration">The client configuration</param>
		/// <param name="serviceFactory">The relativity ones rest resource factory</param>
		/// <param name="command">The engine command</param>
		public TransferEngineJob(
			ITransferLog log,
			ITransferRequest request,
			ITransferJobService service,
			ClientConfiguration configuration,
			IRelativityServiceFactory serviceFactory,
			ITransferPathCommand command)
			: this(
				log,
				request,
				service,
				configuration,
				serviceFactory,
				command,
				null,
				null)
		{
		}

		/// <summary>Create instance of <see cref="TransferEngineJob"/>.</summary>
		/// <param name="log">The transfer log</param>
		/// <param name="request">The transfer request</param>
		/// <param name="service">The transfer job service</param>
		/// <param name="configuration">The client configuration</param>
		/// <param name="serviceFactory">The Relativity ones rest resource factory</param>
		/// <param name="command">The engine command</param>
		/// <param name="remoteSourcePathResolver">The source path resolver</param>
		/// <param name="remoteTargetPathResolver">The target path resolver</param>
		public TransferEngineJob(
			ITransferLog log,
			ITransferRequest request,
			ITransferJobService service,
			ClientConfiguration configuration,
			IRelativityServiceFactory serviceFactory,
			ITransferPathCommand command,
			IRemotePathResolver remoteSourcePathResolver,
			IRemotePathResolver remoteTargetPathResolver)
			: base(log, request, service, configuration, serviceFactory)
		{
			this.command = command;
			this.remoteSourcePathResolver = remoteSourcePathResolver;
			this.remoteTargetPathResolver = remoteTargetPathResolver;
		}

		/// <summary>Change data transfer rate.</summary>
		/// <param name="minRateMbps">Minimum rate in MBps.</param>
		/// <param name="targetRateMbps">Target rat in MBps.</param>
		/// <param name="token">The cancellation token.</param>
		protected override void OnChangeDataRate(int minRateMbps, int targetRateMbps, CancellationToken token)
		{
			throw new NotSupportedException(CoreStrings.ChangeTransferRateNotSupported);
		}

		/// <summary>Create path resolver instance.</summary>
		/// <param name="source">The is source or target resolver</param>
		/// <returns>The new remote path resolver instance.</returns>
		protected override IRemotePathResolver OnCreatePathResolver(bool source)
		{
			// Either resolver may be null when the shorter constructor was used.
			return source ? this.remoteSourcePathResolver : this.remoteTargetPathResolver;
		}

		/// <summary>Add transfer path to job.</summary>
		/// <param name="path">The transfer path.</param>
		/// <param name="token">The cancellation token.</param>
		protected override void OnPathAdded(TransferPath path, CancellationToken token)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			ValidateJob();
			this.engine.Add(path, token);
		}

		/// <summary>Restart job process.</summary>
		/// <param name="timeout">The timeout to wait for current operation to complete.</param>
		/// <param name="token">The cancellation token.</param>
		protected override void OnJobRetry(TimeSpan timeout, CancellationToken token)
		{
			// A retry always builds on the same engine instance: it is stopped, cleared and
			// started again, and the queued paths are then added again.
			this.StopEngine(token, timeout);
			this.StartEngine(token, timeout);
			// Validation runs after the restart so a retry on a job that already reported an error
			// or a fatal engine fails before any path is added again.
			this.ValidateJob();
			this.RetryAddPaths(token);
		}

		/// <summary>Job started.</summary>
		/// <param name="timeout">The timeout to wait for start operation to complete.</param>
		/// <param name="token">The cancellation token.</param>
		protected override void OnJobStarted(TimeSpan timeout, CancellationToken token)
		{
			// Starting again replaces any earlier engine, so the old one is disposed first to
			// avoid leaving it running or holding resources.
			this.engine?.Dispose();
			this.engine = new TransferEngine(this.Request, this.Log, this.Configuration, this.command, this.JobService);
			this.StartEngine(token, timeout);

			// The result is created only after a successful start; if StartEngine throws,
			// transferResult keeps its previous value, which is null on the first start.
			this.transferResult = new TransferResult()
			{
				Configuration = this.Configuration,
				Request = this.Request
			};
		}

		/// <summary>Job completed.</summary>
		/// <param name="timeout">The timeout to wait for completion operation to complete.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>The transfer result instance.</returns>
		protected override ITransferResult OnWaitJobCompletion(TimeSpan timeout, CancellationToken token)
		{
			// Cancellation is checked before and after stopping the engine, so a cancel that lands
			// while the engine drains still reports Canceled rather than a computed result.
			try
			{
				// Throws TransferException when the job service recorded an error, the engine is
				// fatal, or the engine is not running; the catch below turns that into a Failed or
				// Fatal result instead of an exception.
				this.ValidateJob();
				if (!token.IsCancellationRequested)
				{
					this.StopEngine(token, timeout);

					if (!token.IsCancellationRequested)
					{
						this.SetTransferResult(this.transferResult, this.engine.Issues, token);
					}
					else
					{
						this.transferResult.Status = TransferStatus.Canceled;
					}
				}
				else
				{
					this.transferResult.Status = TransferStatus.Canceled;
				}

				return this.transferResult;
			}
			catch (OperationCanceledException)
			{
				// Rethrown before the general catch so a cancellation reaches the caller as an
				// exception and is not reported as a Failed result.
				throw;
			}
			catch (TransferException ex)
			{
				// The engine is stopped before returning so a failed job does not leave the engine
				// running.
				this.StopEngine(token, timeout);
				this.transferResult.Status = ex.Fatal ? TransferStatus.Fatal : TransferStatus.Failed;
				return this.transferResult;
			}
			catch (Exception ex)
			{
				this.StopEngine(token, timeout);
				this.transferResult.Status = TransferStatus.Failed;
				// Fatal runtime exceptions still propagate after the status is set to Failed; all
				// others are swallowed and reported through the result.
				if (ExceptionHelper.IsFatalException(ex))
				{
					throw;
				}

				return this.transferResult;
			}
		}

		/// <summary>
		/// Clean canceled job.
		/// </summary>
		/// <param name="isDisposing">Flag indicating is the job being disposed.</param>
		protected override void OnJobCanceled(bool isDisposing)
		{
			base.OnJobCanceled(isDisposing);

			// Only a running engine is stopped. CancellationToken.None lets cleanup finish even
			// though the job token is already cancelled, and the 30 second limit bounds how long
			// cleanup can block.
			if (this.engine?.IsRunning ?? false)
			{
				this.StopEngine(CancellationToken.None, TimeSpan.FromSeconds(30));
			}
		}

		/// <summary>Releases the unmanaged resources used by the job and optionally releases the managed resources.</summary>
		/// <param name="disposing">
		/// <see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only
		/// unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing && this.engine != null)
			{
				this.engine.Dispose();
			}
		}

		private void StartEngine(CancellationToken token, TimeSpan timeout)
		{
			// Clear runs before every start, so a restarted engine begins without state left from
			// the previous run.
			this.engine.Clear();
			this.engine.Start(token, timeout);
		}

		private void StopEngine(CancellationToken token, TimeSpan timeout)
		{
			this.engine.Stop(token, timeout);
		}

		private void ValidateJob()
		{
			// The job error flag or a fatal engine status takes priority over the not-running
			// check, so the thrown exception carries the engine's own error message and fatal
			// flag.
			if (this.JobService.Statistics.JobError || (this.engine != null && this.engine.Status == TransferStatus.Fatal))
			{
				var fatal = this.engine != null && this.engine.Status == TransferStatus.Fatal;
				var errorMessage = this.GetEngineErrorMessage(CoreStrings.EngineJobFailedExceptionMessage);
				throw new TransferException(errorMessage, fatal);
			}

			if (this.engine == null || (this.engine != null && !this.engine.IsRunning))
			{
				var errorMessage = this.GetEngineErrorMessage(CoreStrings.TransferFileEngineNotInitializedExceptionMessage);
				throw new TransferException(errorMessage, false);
			}
		}

		private string GetEngineErrorMessage(string defaultMessage)
		{
			if (this.engine == null)
			{
				return defaultMessage;
			}

			// The engine's message is used when present; a null or empty message falls back to the
			// supplied default.
			return string.IsNullOrEmpty(this.engine.ErrorMessage) ? defaultMessage : this.engine.ErrorMessage;
		}
	}
}
