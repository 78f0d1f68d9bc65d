namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;

	using Polly;

	using Relativity.Transfer.Dto;
	using Relativity.Transfer.Issues;
	using Relativity.Transfer.Resources;

	/// <summary>
	/// Represents the abstract base class for an <see cref="ITransferJob"/>.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Will refactor before final push.")]
	public abstract class TransferJobBase : ITransferJob
	{
		private static readonly object SyncRoot = new object();
		/// <summary>
		/// Start timeout used when the caller gives none.
		/// </summary>
		private static readonly TimeSpan DefaultJobStartTimeout = TimeSpan.FromMinutes(5.0);

		private readonly int maxJobRetryAttempts;
		private readonly bool validateSourcePaths;

		private ITransferRequest currentRequest;
		private TransferJobStatus currentStatus;
		private ClientConfiguration configuration;

		private int lastChangedMinDataRate;
		private int lastChangedTargetDataRate;

		private bool disposed;

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferJobBase"/> class.
		/// </summary>
		/// <param name="log">The log this instance will use.</param>
		/// <param name="request">The transfer request this transfer job will use.</param>
		/// <param name="jobService">The database service connection this instance will use.</param>
		/// <param name="configuration">The client configuration the transfer job will use to open connections.</param>
		/// <param name="serviceFactory">The service factory this transfer job will use to instantiate service instances from.</param>
		protected TransferJobBase(
			ITransferLog log,
			ITransferRequest request,
			ITransferJobService jobService,
			ClientConfiguration configuration,
			IRelativityServiceFactory serviceFactory)
			: this(ServiceObjectLocator.GetService<IFileSystemService>(), log, request, jobService, configuration, serviceFactory)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferJobBase"/> class.
		/// </summary>
		/// <param name="fileSystemService">The file system service this instance will use.</param>
		/// <param name="log">The log this instance will use.</param>
		/// <param name="request">The transfer request this transfer job will use.</param>
		/// <param name="jobService">The database service connection this instance will use.</param>
		/// <param name="configuration">The client configuration the transfer job will use to open connections.</param>
		/// <param name="serviceFactory">The service factory this transfer job will use to instantiate service instances from.</param>
		protected TransferJobBase(
			IFileSystemService fileSystemService,
			ITransferLog log,
			ITransferRequest request,
			ITransferJobService jobService,
			ClientConfiguration configuration,
			IRelativityServiceFactory serviceFactory)
		{
			if (fileSystemService == null)
			{
				throw new ArgumentNullException("fileSystemService");
			}

			if (log == null)
			{
				throw new ArgumentNullException("log");
			}

			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			if (jobService == null)
			{
				throw new ArgumentNullException("jobService");
			}

			if (serviceFactory == null)
			{
				throw new ArgumentNullException("serviceFactory");
			}

			this.FileSystemService = fileSystemService;
			this.Configuration = configuration;
			this.maxJobRetryAttempts = configuration.MaxJobRetryAttempts;
			this.validateSourcePaths = configuration.ValidateSourcePaths;

			this.lastChangedMinDataRate = 0;
			this.lastChangedTargetDataRate = 0;

			this.Log = log;
			this.Request = request;
			this.Status = TransferJobStatus.NotStarted;
			this.JobService = jobService;
			this.ServiceFactory = serviceFactory;
			this.TargetRateValidator = serviceFactory.CreateTargetRateValidator();
			this.TargetRateThrottler = serviceFactory.CreateTargetRateThrottler();
			this.PathValidationProvider = serviceFactory.PathValidationProvider;
		}

		/// <summary>
		/// Gets the last changed minimum data rate in megabytes per second.
		/// </summary>
		public int ChangedMinDataRateMbps
		{
			get
			{
				lock (TransferJobBase.SyncRoot)
				{
					return this.lastChangedMinDataRate;
				}
			}

			private set
			{
				lock (TransferJobBase.SyncRoot)
				{
					this.lastChangedMinDataRate = value;
				}
			}
		}

		/// <summary>
		/// Gets the last changed target data rate in megabytes per second.
		/// </summary>
		public int ChangedTargetDataRateMbps
		{
			get
			{
				lock (TransferJobBase.SyncRoot)
				{
					return this.lastChangedTargetDataRate;
				}
			}

			private set
			{
				lock (TransferJobBase.SyncRoot)
				{
					this.lastChangedTargetDataRate = value;
				}
			}
		}

		/// <summary>
		/// Gets the configuration of the transfer job.
		/// </summary>
		public ClientConfiguration Configuration
		{
			get
			{
				lock (TransferJobBase.SyncRoot)
				{
					return this.configuration;
				}
			}

			private set
			{
				lock (TransferJobBase.SyncRoot)
				{
					this.configuration = value;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether or not <see cref="ChangeDataRate(int, int, CancellationToken)"/> is supported by this
		/// instance.
		/// </summary>
		public virtual bool IsDataRateChangeSupported => false;

		/// <summary>
		/// Gets the transfer job service database instance this <see cref="TransferJobBase"/> instance is using.
		/// </summary>
		public ITransferJobService JobService { get; private set; }

		/// <summary>
		/// Gets or sets the request of the transfer job.
		/// </summary>
		public ITransferRequest Request
		{
			get
			{
				lock (TransferJobBase.SyncRoot)
				{
					return this.currentRequest;
				}
			}

			set
			{
				lock (TransferJobBase.SyncRoot)
				{
					this.currentRequest = value;
				}
			}
		}

		/// <summary>
		/// Gets the time to wait before retrying the job, calculated by the request's retry strategy.
		/// </summary>
		public TimeSpan RetryWaitPeriod => (this.Request.RetryStrategy ?? RetryStrategies.CreateExpBackoffStrategy())
				.Calculation.Invoke(this.JobService.Statistics.RetryAttempt);

		/// <summary>
		/// Gets the status of the transfer job.
		/// </summary>
		public TransferJobStatus Status
		{
			get
			{
				lock (TransferJobBase.SyncRoot)
				{
					return this.currentStatus;
				}
			}

			protected set
			{
				lock (TransferJobBase.SyncRoot)
				{
					this.currentStatus = value;
				}
			}
		}

		internal bool IsCancelationFromDisposal { get; set; }

		internal bool BypassCancelCheck { get; set; }

		/// <summary>
		/// Gets the log for error and diagnostic logging.
		/// </summary>
		protected ITransferLog Log { get; }

		/// <summary>
		/// Gets the service factory.
		/// </summary>
		protected IRelativityServiceFactory ServiceFactory { get; }

		/// <summary>
		/// Gets the target rate validator for the transfer job.
		/// </summary>
		internal ITargetRateValidator TargetRateValidator { get; }

		/// <summary>
		/// Gets the target rate throttler for the transfer job.
		/// </summary>
		internal ITargetRateThrottler TargetRateThrottler { get; }

		/// <summary>
		/// Gets the file system service this instance is using.
		/// </summary>
		protected IFileSystemService FileSystemService { get; }

		/// <summary>
		/// Gets or sets a source remote path resolver.
		/// </summary>
		private IRemotePathResolver SourcePathResolver { get; set; }

		/// <summary>
		/// Gets or sets a target remote path resolver.
		/// </summary>
		private IRemotePathResolver TargetPathResolver { get; set; }

		/// <summary>
		/// Gets the path validation provider.
		/// </summary>
		private IPathValidationProvider PathValidationProvider { get; }

		/// <summary>
		/// Adds a path to be transferred to the job queue.
		/// </summary>
		/// <param name="path">The metadata of the file to be transferred.</param>
		/// <exception cref="ObjectDisposedException">
		/// The current instance has already been disposed.
		/// </exception>
		/// <exception cref="TransferException">
		/// The path validation failed.
		/// </exception>
		/// <exception cref="ArgumentNullException"><paramref name="path"/> is <c>null</c></exception>
		public void AddPath(TransferPath path)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			this.CheckDisposed();

			this.AddPath(path, CancellationToken.None);
		}

		/// <summary>
		/// Adds a path to be transferred to the job queue.
		/// </summary>
		/// <param name="path">The metadata of the file to be transferred.</param>
		/// <param name="token">The cancellation token.</param>
		/// <exception cref="ObjectDisposedException">
		/// The current instance has already been disposed.
		/// </exception>
		/// <exception cref="TransferException">
		/// The path validation failed.
		/// </exception>
		/// <exception cref="ArgumentNullException"><paramref name="path"/> is <c>null</c></exception>
		public void AddPath(TransferPath path, CancellationToken token)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			this.CheckDisposed();
			this.AddPaths(new[] { path }, token);
		}

		/// <summary>
		/// Adds multiple paths to be transferred to the job queue.
		/// </summary>
		/// <param name="paths">The metadata of the file to be transferred.</param>
		/// <exception cref="ObjectDisposedException">
		/// The current instance has already been disposed.
		/// </exception>
		/// <exception cref="TransferException">
		/// The path validation failed.
		/// </exception>
		/// <exception cref="ArgumentNullException"><paramref name="paths"/> is <c>null</c></exception>
		public void AddPaths(IEnumerable<TransferPath> paths)
		{
			if (paths == null)
			{
				throw new ArgumentNullException("paths");
			}

			this.CheckDisposed();

			this.AddPaths(paths, CancellationToken.None);
		}

		/// <summary>
		/// Adds multiple paths to be transferred to the job queue.
		/// </summary>
		/// <param name="paths">The metadata of the file to be transferred.</param>
		/// <param name="token">The cancellation token.</param>
		/// <exception cref="ObjectDisposedException">
		/// The current instance has already been disposed.
		/// </exception>
		/// <exception cref="TransferException">
		/// The path validation failed.
		/// </exception>
		/// <exception cref="ArgumentNullException"><paramref name="paths"/> is <c>null</c></exception>
		public void AddPaths(IEnumerable<TransferPath> paths, CancellationToken token)
		{
			if (paths == null)
			{
				throw new ArgumentNullException("paths");
			}

			this.CheckDisposed();

			if (this.CheckCanceled(token))
			{
				return;
			}

			this.AddPathsWaitAndRetry(paths, token, true, this.maxJobRetryAttempts);
		}

		/// <summary>
		/// Adds serialized paths to be transferred to the job queue.
		/// </summary>
		/// <param name="batch">The serialized batch to be transferred to the job queue.</param>
		public Task AddPathsAsync(SerializedBatch batch)
		{
			if (batch == null)
			{
				throw new ArgumentNullException(nameof(batch));
			}

			this.CheckDisposed();

			return this.AddPathsAsync(batch, CancellationToken.None);
		}

		/// <summary>
		/// Adds serialized paths to be transferred to the job queue.
		/// </summary>
		/// <param name="batch">The serialized batch to be transferred to the job queue.</param>
		/// <param name="token">The cancellation token.</param>
		public Task AddPathsAsync(SerializedBatch batch, CancellationToken token)
		{
			if (batch == null)
			{
				throw new ArgumentNullException(nameof(batch));
			}

			this.CheckDisposed();

			// Batch numbering is recorded only when the request is the concrete TransferRequest
			// type.
			var transferRequest = this.Request as TransferRequest;
			if (transferRequest != null)
			{
				transferRequest.BatchNumber = batch.BatchNumber;
				transferRequest.TotalBatchCount = batch.TotalBatchCount;
			}

			IEnumerable<TransferPath> paths = JsonFileSerializer.Deserialize<SerializedPathsBatchDto>(batch.File)
																.Paths
																.Select(TransferPathDto.ConvertToPath);
			return this.AddPathsAsync(paths, token);
		}

		/// <summary>
		/// Adds multiple paths asynchronously to be transferred to the job queue.
		/// </summary>
		/// <param name="paths">The metadata of the file to be transferred.</param>
		/// <exception cref="ObjectDisposedException">
		/// The current instance has already been disposed.
		/// </exception>
		/// <exception cref="TransferException">
		/// The path validation failed.
		/// </exception>
		/// <exception cref="ArgumentNullException"><paramref name="paths"/> is <c>null</c></exception>
		public Task AddPathsAsync(IEnumerable<TransferPath> paths)
		{
			if (paths == null)
			{
				throw new ArgumentNullException("paths");
			}

			this.CheckDisposed();

			return this.AddPathsAsync(paths, CancellationToken.None);
		}

		/// <summary>
		/// Adds multiple paths asynchronously to be transferred to the job queue.
		/// </summary>
		/// <param name="paths">The metadata of the file to be transferred.</param>
		/// <param name="token">The cancellation token.</param>
		/// <exception cref="ObjectDisposedException">
		/// The current instance has already been disposed.
		/// </exception>
		/// <exception cref="TransferException">
		/// The path validation failed.
		/// </exception>
		/// <exception cref="ArgumentNullException"><paramref name="paths"/> is <c>null</c></exception>
		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Maintainability",
			"CA1506:AvoidExcessiveClassCoupling",
			Justification = "This has been reviewed and is OK.")]
		public Task AddPathsAsync(IEnumerable<TransferPath> paths, CancellationToken token)
		{
			if (paths == null)
			{
				throw new ArgumentNullException("paths");
			}

			this.CheckDisposed();

			// Path adding runs without status handling between retries, unlike the synchronous
			// AddPaths, which uses the full job retry handling.
			return Task.Run(
				() =>
					{
						return this.WaitAndRetryWrapperAsync(
							token,
							() => { return CoreStrings.TransferJobBaseAddPathsFailureMessage; },
							() => { this.AddPathsHelper(paths, token); },
							true,
							false);
					},
				token);
		}

		/// <summary>
		/// Changes the data rate for a transfer job.
		/// </summary>
		/// <param name="minRateMbps">
		/// The minimum data rate for the Aspera client in megabits per second. This parameter will be overridden if it is less than the configuration minimum data rate.
		/// </param>
		/// <param name="targetRateMbps">
		/// The target data rate for the Aspera client in megabits per second. This parameter will be overridden if it
		/// is not between <paramref name="minRateMbps"/> and the configuration maximum upload rate or maximum download rate depending on
		/// the direction of the transfer job.
		/// </param>
		public int ChangeDataRate(int minRateMbps, int targetRateMbps) => this.ChangeDataRate(minRateMbps, targetRateMbps, CancellationToken.None);

		/// <summary>
		/// Changes the data rate for a transfer job.
		/// </summary>
		/// <param name="minRateMbps">
		/// The minimum data rate for the Aspera client in megabits per second. This parameter will be overridden if it is less than the configuration minimum data rate.
		/// </param>
		/// <param name="targetRateMbps">
		/// The target data rate for the Aspera client in megabits per second. This parameter will be overridden if it
		/// is not between <paramref name="minRateMbps"/> and the configuration maximum upload rate or maximum download rate depending on
		/// the direction of the transfer job.
		/// </param>
		/// <param name="token">The cancellation token.</param>
		public int ChangeDataRate(int minRateMbps, int targetRateMbps, CancellationToken token)
		{
			// The target rate is clamped, and both rates are validated, before the disposed check,
			// so invalid rates throw even on a disposed job.
			this.ValidateDataRateParameters(minRateMbps, ref targetRateMbps);

			if (this.CheckDisposed(false))
			{
				this.Log.LogWarning(CoreStrings.CantChangeDataRateOnDisposedError);
				// On a disposed job the last applied target is returned, not the requested one.
				return this.ChangedTargetDataRateMbps;
			}

			if (this.CheckCanceled(token))
			{
				return targetRateMbps;
			}

			this.WaitAndRetryWrapper(
				token,
				() => { return CoreStrings.TransferJobChangeDataRateFailureLogMessage; },
				() =>
					{
						this.OnChangeDataRate(minRateMbps, targetRateMbps, token);
						// The stored rates change only after OnChangeDataRate succeeds, so a
						// failed change keeps the previous values.
						this.ChangedMinDataRateMbps = minRateMbps;
						this.ChangedTargetDataRateMbps = targetRateMbps;
					},
                true);

			return this.ChangedTargetDataRateMbps;
		}

		/// <summary>
		/// Changes the data rate for a transfer job.
		/// </summary>
		/// <param name="minRateMbps">
		/// The minimum data rate for the Aspera client in megabits per second. This parameter will be overridden if it is less than the configuration minimum data rate.
		/// </param>
		/// <param name="targetRateMbps">
		/// The target data rate for the Aspera client in megabits per second. This parameter will be overridden if it
		/// is not between <paramref name="minRateMbps"/> and the configuration maximum upload rate or maximum download rate depending on
		/// the direction of the transfer job.
		/// </param>
		public Task<int> ChangeDataRateAsync(int minRateMbps, int targetRateMbps) => this.ChangeDataRateAsync(
			minRateMbps,
			targetRateMbps,
			CancellationToken.None);

		/// <summary>
		/// Changes the data rate for a transfer job asynchronously.
		/// </summary>
		/// <param name="minRateMbps">
		/// The minimum data rate for the Aspera client in megabits per second. This parameter will be overridden if it is less than the configuration minimum data rate.
		/// </param>
		/// <param name="targetRateMbps">
		/// The target data rate for the Aspera client in megabits per second. This parameter will be overridden if it
		/// is not between <paramref name="minRateMbps"/> and the configuration maximum upload rate or maximum download rate depending on
		/// the direction of the transfer job.
		/// </param>
		/// <param name="token">The cancellation token.</param>
		public Task<int> ChangeDataRateAsync(int minRateMbps, int targetRateMbps, CancellationToken token)
		{
			this.ValidateDataRateParameters(minRateMbps, ref targetRateMbps);

			// This async overload has no CheckCanceled step, so it returns the stored target rate
			// rather than the requested one when the token is already cancelled.
			return Task.Run(
				() =>
					{
						if (this.CheckDisposed(false))
						{
							this.Log.LogWarning(CoreStrings.CantChangeDataRateOnDisposedError);
							return this.ChangedTargetDataRateMbps;
						}

						this.WaitAndRetryWrapperAsync(
							token,
							() => { return CoreStrings.TransferJobChangeDataRateFailureLogMessage; },
							() =>
								{
									this.OnChangeDataRate(minRateMbps, targetRateMbps, token);
									this.ChangedMinDataRateMbps = minRateMbps;
									this.ChangedTargetDataRateMbps = targetRateMbps;
								},
							true,
							false).GetAwaiter().GetResult();

						return this.ChangedTargetDataRateMbps;
					},
				token);
		}

		/// <summary>
		/// Gives the transfer job instructions that no more files will be transferred and to wait until the transfers are
		/// complete before ending the job. This operation can be canceled via <see cref="CancellationToken"/>, and it
		/// will return a result of cancelled and call Upload/Download/Send/Get callbacks with a
		/// status of Error.
		/// </summary>
		public Task<ITransferResult> CompleteAsync() => this.CompleteAsync(TransferConstants.DefaultWaitTimeout, CancellationToken.None);

		/// <summary>
		/// Gives the transfer job instructions that no more files will be transferred and to wait until the transfers are
		/// complete before ending the job. This operation can be canceled via <see cref="CancellationToken"/>, and it
		/// will return a result of cancelled and call Upload/Download/Send/Get callbacks with a
		/// status of Error.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		public Task<ITransferResult> CompleteAsync(CancellationToken token) =>
			this.CompleteAsync(TransferConstants.DefaultWaitTimeout, token);

		/// <summary>
		/// Gives the transfer job instructions that no more files will be transferred and to wait until the transfers
		/// respond with a status or if the wait duration elapses before ending the job.
		/// </summary>
		/// <param name="timeout">The duration to wait for the responses before failing the job.</param>
		public Task<ITransferResult> CompleteAsync(TimeSpan timeout) => this.CompleteAsync(timeout, CancellationToken.None);

		/// <summary>
		/// Gives the transfer job instructions that no more files will be transferred and to wait until the transfers
		/// respond with a status or if the wait duration elapses before ending the job.
		/// This operation can be canceled via <see cref="CancellationToken"/>, and it will return a result of cancelled and
		/// call Upload/Download/Send/Get callbacks with a status of Error.
		/// </summary>
		/// <param name="timeout">The duration to wait for the responses before failing the job.</param>
		/// <param name="token">The cancellation token.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Design",
			"CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "The fire-and-forget pattern requires this approach.")]
		public Task<ITransferResult> CompleteAsync(TimeSpan timeout, CancellationToken token)
		{
			this.CheckDisposed();

			if (this.CheckCanceled(token))
			{
				return Task.FromResult<ITransferResult>(
					new TransferResult
						{
							Configuration = this.Configuration,
							MinDataRateMbps = this.ChangedMinDataRateMbps,
							Request = this.Request,
							Status = TransferStatus.Canceled,
							TargetDataRateMbps = this.ChangedTargetDataRateMbps
						});
			}

			this.ValidateWait();

			this.Log.LogTransferInformation(this.Request, "Preparing to start the transfer job...", this.Request.ClientRequestId);

			return Task.Run(
				() =>
				{
					return this.WaitAndRetryWrapperAsync(
						token,
						() => { return CoreStrings.TransferJobBaseCompleteAsyncFailureMessage; },
						localRetryCount =>
							{
								try
								{
									// Only a concrete TransferResult gets the current rates,
									// configuration and request filled in. Other ITransferResult
									// implementations are passed through unchanged.
									ITransferResult result = this.OnWaitJobCompletion(timeout, token);

									if (result is TransferResult transferResult)
									{
										this.UpdateReadOnlyProperties(transferResult);
									}

									ITransferStatistics statistics = this.JobService.CalculateStatistics();
									this.Log.LogStatistics(statistics);

									this.HandleTransferStatus(token, result, localRetryCount);

									return result;
								}
								catch (OperationCanceledException e)
								{
									var result = new TransferResult
									{
										Configuration = this.Configuration,
										MinDataRateMbps = this.ChangedMinDataRateMbps,
										Request = this.Request,
										Status = TransferStatus.Canceled,
										TargetDataRateMbps = this.ChangedTargetDataRateMbps
									};

									this.SetTransferResult(result, new BindingList<ITransferIssue>(), token);

									this.Log.LogTransferError(
										e,
										this.Request,
										CoreStrings.TransferJobCancelMessage);

									this.LogWhenTransferFinished(result, token);

									return (ITransferResult)result;
								}
							},
						false,
						false);
				});
		}

		private void HandleTransferStatus(CancellationToken token, ITransferResult result, int localRetryCount)
		{
			switch (result.Status)
			{
				case TransferStatus.Canceled:
					this.Status = TransferJobStatus.Canceled;

					this.Log.LogTransferInformation(
						this.Request,
						CoreStrings.TransferJobCancelMessage);

					this.Request.Context?.PublishTransferRequest(this.Request, TransferRequestStatus.Canceled);

					this.LogWhenTransferFinished(result, token);
					return;
				case TransferStatus.Successful:
					this.Status = TransferJobStatus.Successful;

					this.Log.LogTransferInformation(
						this.Request,
						CoreStrings.TransferJobSuccessMessage);

					this.Request.Context?.PublishTransferRequest(this.Request, TransferRequestStatus.Ended);

					this.LogWhenTransferFinished(result, token);
					return;
				case TransferStatus.Fatal:
					this.Status = TransferJobStatus.Fatal;

					this.Log.LogTransferError(
						this.Request,
						CoreStrings.TransferJobFatalErrorErrorMessage);

					this.Request.Context?.PublishTransferRequest(this.Request, TransferRequestStatus.Ended);

					this.LogWhenTransferFinished(result, token);
					return;
				default:
					// A non-terminal result with retryable paths left either ends the job, when
					// this is the last permitted attempt, or throws so the surrounding retry
					// policy runs the completion again.
					if (this.JobService.GetRetryableRequestTransferPaths().Count > 0)
					{
						if (localRetryCount == this.maxJobRetryAttempts)
						{
							this.Status = TransferJobStatus.Failed;

							this.Log.LogTransferError(
								this.Request,
								CoreStrings.TransferJobFailedRetryErrorMessage);
							this.Request.Context?.PublishTransferRequest(
								this.Request,
								TransferRequestStatus.EndedMaxRetry);

							this.LogWhenTransferFinished(result, token);
							return;
						}

						// Execute again!
						throw new InvalidOperationException(CoreStrings.TransferJobCompleteFailedExceptionMessage);
					}

					this.Status = TransferJobStatus.Failed;

					this.Log.LogTransferError(
						this.Request,
						CoreStrings.TransferJobFailedWaitingErrorMessage);
					this.Request.Context?.PublishTransferRequest(
						this.Request,
						TransferRequestStatus.Ended);

					this.LogWhenTransferFinished(result, token);
					return;
			}
		}

		private void UpdateReadOnlyProperties(TransferResult transferResult)
		{
			transferResult.MinDataRateMbps = this.ChangedMinDataRateMbps;
			transferResult.TargetDataRateMbps = this.ChangedTargetDataRateMbps;

			if (transferResult.Configuration == null)
			{
				transferResult.Configuration = this.Configuration;
			}

			if (transferResult.Request == null)
			{
				transferResult.Request = this.Request;
			}
		}

		/// <summary>
		/// Called when <see cref="CompleteAsync()"/> is called. Waits for job completion based on <paramref name="timeout"/> duration.
		/// </summary>
		/// <param name="timeout">The duration to wait for job completion before failing the job.</param>
		/// <param name="token">The cancellation token.</param>
		/// <returns>The transfer job transfer result.</returns>
		protected abstract ITransferResult OnWaitJobCompletion(TimeSpan timeout, CancellationToken token);

		/// <summary>
		/// Called when a path was successfully added to the job queue.
		/// </summary>
		/// <param name="path">The metadata of the transferred file.</param>
		/// <param name="token">The cancellation token.</param>
		protected abstract void OnPathAdded(TransferPath path, CancellationToken token);

		/// <summary>
		/// Called when <see cref="StartAsync(TimeSpan,CancellationToken)"/> is called. Starts the client within the specified time.
		/// </summary>
		/// <param name="timeout">The duration to wait for client startup before failing the job.</param>
		/// <param name="token">The cancellation token.</param>
		protected abstract void OnJobStarted(TimeSpan timeout, CancellationToken token);

		/// <summary>
		/// Called when the transfer job has to be retried. This should gracefully failover the server in use.
		/// </summary>
		/// <param name="timeout">The duration to wait for client stop before failing the job.</param>
		/// <param name="token">The cancellation token.</param>
		protected abstract void OnJobRetry(TimeSpan timeout, CancellationToken token);

		/// <summary>
		/// Called when the data transfer rates are to be changed on the transfer job.
		/// </summary>
		/// <param name="minRateMbps">The minimum rate to attempt before failing the transfer in MBits per second.</param>
		/// <param name="targetRateMbps">The target rate to attempt to transfer data.</param>
		/// <param name="token">The cancellation token.</param>
		protected abstract void OnChangeDataRate(int minRateMbps, int targetRateMbps, CancellationToken token);

		/// <summary>
		/// Releases all the resources used by the class.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Starts the transfer job client.
		/// </summary>
		public Task StartAsync() => this.StartAsync(CancellationToken.None);

		/// <summary>
		/// Starts the transfer job client.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		public Task StartAsync(CancellationToken token) => this.StartAsync(TransferJobBase.DefaultJobStartTimeout, token);

		/// <summary>
		/// Start the transfer job client.
		/// </summary>
		/// <param name="timeout">The duration to wait for the client to start before failing the job.</param>
		public Task StartAsync(TimeSpan timeout) => this.StartAsync(timeout, CancellationToken.None);

		/// <summary>
		/// Start the transfer job client.
		/// </summary>
		/// <param name="timeout">The duration to wait for the client to start before failing the job.</param>
		/// <param name="token">The cancellation token.</param>
		public Task StartAsync(TimeSpan timeout, CancellationToken token)
		{
			this.CheckDisposed();

			if (this.CheckCanceled(token))
			{
				return Task.CompletedTask;
			}

			// Configured rates are clamped to the allowed maximum before validation, so an
			// over-limit value is lowered instead of rejected.
			this.TargetRateThrottler.ThrottleToMaxAllowedValue(this.Configuration);

			this.TargetRateValidator.Validate(this.Configuration);

			this.ValidateStart();
			this.InitializePathResolvers();
			this.Status = TransferJobStatus.Created;

			this.Log.LogTransferInformation(this.Request, "Transfer job is starting...");

			// Context state from any earlier run is cleared before Started is published, so a
			// restarted job reports from a clean state.
			this.Request.Context?.Clear(false);
			this.Request.Context?.PublishTransferRequest(this.Request, TransferRequestStatus.Started);

			if (this.Request.ClientRequestId == null)
			{
				this.Request.ClientRequestId = Guid.NewGuid();
			}

			if (this.Request.JobId == null)
			{
				this.Request.JobId = Guid.NewGuid();
			}

			// The retry wrapper gets CancellationToken.None while OnJobStarted still gets the
			// caller's token. This lets a cancel request show up as the Canceled status without
			// the policy aborting the startup.
			return Task.Run(
				async () =>
					await this.WaitAndRetryWrapperAsync(
						CancellationToken.
							None, // intentionally passing in None to avoid canceling the client while stopping because of a Cancellation request
						() => { return CoreStrings.TransferJobBaseAddPathsFailureMessage; },
						() =>
							{
								this.OnJobStarted(timeout, token);
								// A cancel request that arrives during startup leaves the job
								// Canceled rather than Running, so ValidateWait still accepts a
								// later CompleteAsync.
								this.Status = token.IsCancellationRequested
									? TransferJobStatus.Canceled
									: TransferJobStatus.Running;
								this.Log.LogTransferInformation(this.Request, "Successfully started the transfer job.");
							},
						true,
						true));
		}

		/// <summary>
		/// Validates the specified path. Also, determines what kind of file system entity the path points to.
		/// </summary>
		/// <param name="path">The metadata of the file to be transferred.</param>
		/// <returns>A path valiation result.</returns>
		/// <exception cref="ObjectDisposedException">
		/// The current instance has already been disposed.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// A <see cref="TransferPath"/> points to a path that cannot be found.
		/// </exception>
		/// <exception cref="ArgumentNullException"><paramref name="path"/> is <c>null</c>.</exception>
		public PathValidationResult ValidatePath(TransferPath path)
		{
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			// Provider validation comes first. The disposed check and the file-system probing run
			// only for a valid path, and an invalid path is reported but does not throw.
			PathValidationResult validationResult = this.PathValidationProvider.Validate(path);
			if (validationResult.IsOk)
			{
				this.CheckDisposed();
				// File or directory attributes are only probed for uploads, because only then is
				// the source local.
				if (path.Direction == TransferDirection.Upload && this.validateSourcePaths)
				{
					this.AssignPathAttributes(path);
				}
			}
			else
			{
				this.Log.LogError(validationResult.ErrorMessage);
				this.Request.Context?.PublishTransferPathIssue(this.Request, validationResult.CreateTransferIssue());
			}

			return validationResult;
		}

		/// <summary>
		/// Retries adding the paths to the transfer job.
		/// </summary>
		/// <param name="token">The cancellation token.</param>
		protected virtual void RetryAddPaths(CancellationToken token)
		{
			// Retryable paths are removed from the store before being added again, so that saving
			// them once more does not leave duplicates. They get a single retry and do not reset
			// the job's retry counter.
			IReadOnlyCollection<TransferPath> retryPaths = this.JobService.GetRetryableRequestTransferPaths();

			this.JobService.RemoveRetryableTransferPaths(retryPaths);
			this.AddPathsWaitAndRetry(retryPaths, token, false, 1);
		}

		/// <summary>
		/// Creates a remote path resolver for the transfer job.
		/// </summary>
		/// <param name="source">A value indicating whether the path resolver is for the source or target.</param>
		protected IRemotePathResolver CreatePathResolver(bool source) => this.OnCreatePathResolver(source);

		/// <summary>
		/// Releases the unmanaged resources and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release only
		/// unmanaged resources.
		/// </param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Reliability",
			"CA2001:AvoidCallingProblematicMethods",
			MessageId = "System.GC.Collect",
			Justification = "Forcing GC has been reviewed.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Design",
			"CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "The dispose method should never throw.")]
		protected virtual void Dispose(bool disposing)
		{
			// Disposal cancels the job, then always clears the job service and drops the request,
			// even if the cancel throws. Later use of Request or JobService fails, which is why
			// callers check disposal first.
			if (!this.disposed)
			{
				if (disposing)
				{
					try
					{
						this.TryCancelJob(true);
					}
					catch (Exception disposeException)
					{
						this.Log.LogWarning(disposeException, "Failed to cancel the job within a Dispose block.");
					}
					finally
					{
						this.JobService?.Clear();

						this.JobService = null;
						this.Request = null;

						GC.Collect();
					}
				}
			}

			// Set even when disposing is false, so a finalizer-path call also marks the instance
			// disposed.
			this.disposed = true;
		}

		/// <summary>
		/// Creates a remote path resolver for the transfer job.
		/// </summary>
		/// <param name="source">A value indicating whether the path resolver is for the source or target.</param>
		protected virtual IRemotePathResolver OnCreatePathResolver(bool source) => null;

		/// <summary>
		/// Called when the transfer job is canceled, including when <paramref name="isDisposing"/> is true.
		/// </summary>
		/// <param name="isDisposing">A value indicating whether the cancellation was from a disposal.</param>
		protected virtual void OnJobCanceled(bool isDisposing)
		{
			// When called from disposal, the status and published request state are left
			// unchanged. Only the disposal flag is recorded.
			this.IsCancelationFromDisposal = isDisposing;

			if (!isDisposing)
			{
				this.Status = TransferJobStatus.Canceled;
				this.Request.Context?.PublishTransferRequest(this.Request, TransferRequestStatus.Canceled);
			}
		}

		/// <summary>
		/// Sets the transfer result.
		/// </summary>
		/// <param name="result">The transfer result.</param>
		/// <param name="issues">The issues for the transfer job.</param>
		/// <param name="token">The cancellation token.</param>
		protected void SetTransferResult(TransferResult result, IReadOnlyCollection<ITransferIssue> issues, CancellationToken token)
		{
			if (result == null)
			{
				throw new ArgumentNullException("result");
			}

			if (issues == null)
			{
				throw new ArgumentNullException("issues");
			}

			ITransferStatistics statistics = this.JobService.CalculateStatistics();

			result.EndTime = statistics.EndTime;
			result.RetryCount = statistics.RetryAttempt;
			result.StartTime = statistics.StartTime;

			result.TotalFailedFiles = statistics.TotalFailedFiles;
			result.TotalFatalErrors = statistics.TotalFatalErrors;
			result.TotalFilesNotFound = statistics.TotalFilesNotFound;
			result.TotalFilePermissionErrors = statistics.TotalFilePermissionsErrors;
			result.TotalBadPathErrors = statistics.TotalBadPathErrors;
			result.TotalSkippedFiles = statistics.TotalSkippedFiles;
			result.TotalTransferredBytes = statistics.TotalTransferredBytes;
			result.TotalTransferredFiles = statistics.TotalTransferredFiles;
			// Cancellation takes priority over the status calculated by the job service.
			result.Status = token.IsCancellationRequested ? TransferStatus.Canceled : this.JobService.CalculateTransferStatus();

			result.RegisterIssues(issues);

			result.RegisterStatistics(statistics);
		}

		/// <summary>
		/// Validates the start operation.
		/// </summary>
		protected virtual void ValidateStart()
		{
			// Only terminal states block a restart. Canceled and in-progress states may start
			// again, and any status not listed is rejected.
			switch (this.Status)
			{
				case TransferJobStatus.Successful:
				case TransferJobStatus.Failed:
				case TransferJobStatus.Fatal:
					throw new InvalidOperationException(CoreStrings.StartAlreadyCompletedMessage);
				default:
					throw new InvalidOperationException(CoreStrings.InitializeUnexpectedStateMessage);
				case TransferJobStatus.NotStarted:
				case TransferJobStatus.Created:
				case TransferJobStatus.Running:
				case TransferJobStatus.RetryPending:
				case TransferJobStatus.Retrying:
				case TransferJobStatus.Canceled:
					break;
			}
		}

		/// <summary>
		/// Validates the wait operation.
		/// </summary>
		protected virtual void ValidateWait()
		{
			// Waiting needs a started job: Running, a retry state, or Canceled. Canceled is
			// accepted so a cancelled start can still produce a result.
			switch (this.Status)
			{
				case TransferJobStatus.NotStarted:
					throw new InvalidOperationException(CoreStrings.WaitNotStartedMessage);
				case TransferJobStatus.Successful:
					throw new InvalidOperationException(CoreStrings.WaitAlreadyCompletedMessage);
				case TransferJobStatus.Failed:
				case TransferJobStatus.Fatal:
					throw new InvalidOperationException(CoreStrings.WaitAlreadyFailedMessage);
				default:
					throw new InvalidOperationException(string.Format(
						CultureInfo.CurrentCulture,
						CoreStrings.WaitUnexpectedStateMessage,
						this.Status));
				case TransferJobStatus.Running:
				case TransferJobStatus.RetryPending:
				case TransferJobStatus.Retrying:
				case TransferJobStatus.Canceled:
					break;
			}
		}

		/// <summary>
		/// Retries non-fatal TransferException and every InvalidOperationException. Fatal transfer
		/// errors, cancellation and all other exceptions propagate right away.
		/// </summary>
		private static PolicyBuilder CreateRetryPolicy() =>
			Policy.Handle<TransferException>(e => !e.Fatal).Or<InvalidOperationException>();

		private void ValidateDataRateParameters(int minRateMbps, ref int targetRateMbps)
		{
			targetRateMbps = this.TargetRateThrottler.ThrottleToMaxAllowedValue(targetRateMbps);
			this.TargetRateValidator.Validate(minRateMbps, targetRateMbps);
		}

		private void InitializePathResolvers()
		{
			this.SourcePathResolver = this.Request.SourcePathResolver ?? this.CreatePathResolver(true);
			this.TargetPathResolver = this.Request.TargetPathResolver ?? this.CreatePathResolver(false);
		}

		private bool CheckDisposed(bool shouldThrow = true)
		{
			if (!this.disposed)
			{
				return false;
			}

			if (shouldThrow)
			{
				throw new ObjectDisposedException(CoreStrings.ObjectDisposedExceptionMessage);
			}

			return true;
		}

		/// <summary>
		/// Returns true, and notifies the job of the cancel, when the token is cancelled or the job
		/// is already Canceled, unless BypassCancelCheck is set.
		/// </summary>
		private bool CheckCanceled(CancellationToken token)
		{
			if (this.BypassCancelCheck || !(token.IsCancellationRequested || this.Status == TransferJobStatus.Canceled))
			{
				return false;
			}

			this.TryCancelJob(false);

			return true;
		}

		/// <summary>
		/// A path that is an existing file is always marked File. A directory is marked Directory
		/// (plus Empty when it has no entries) unless it already carries the Directory flag, in
		/// which case its existing attributes are kept. A path that exists as neither throws
		/// ArgumentException.
		/// </summary>
		private void AssignPathAttributes(TransferPath path)
		{
			if (this.FileSystemService.FileExists(path.SourcePath))
			{
				path.PathAttributes = TransferPathAttributes.File;
			}
			else if (this.FileSystemService.DirectoryExists(path.SourcePath))
			{
				if (!path.PathAttributes.HasFlag(TransferPathAttributes.Directory))
				{
					path.PathAttributes = TransferPathAttributes.Directory;
					if (this.FileSystemService.IsDirectoryEmpty(path.SourcePath))
					{
						path.PathAttributes |= TransferPathAttributes.Empty;
					}
				}
			}
			else
			{
				throw new ArgumentException(
					string.Format(
						CultureInfo.CurrentCulture,
						CoreStrings.SourcePathNotFoundArgumentExceptionMessage,
						path.SourcePath),
					"path");
			}

			path.ValidateAttributes();
		}

		/// <summary>
		/// Fails the job over before a retry attempt. It is skipped on the first attempt, and while
		/// the status is Retrying or Running, which also stops the ChangeDataRate call below from
		/// re-entering a failover.
		/// </summary>
		private void HandlePolicyJobRetry(int localRetryCount, CancellationToken token)
		{
			// SyncRoot is static, so this lock and every property accessor are shared by all jobs
			// in the process.
			lock (TransferJobBase.SyncRoot)
			{
				if (localRetryCount <= 0 || this.Status == TransferJobStatus.Retrying || this.Status == TransferJobStatus.Running)
				{
					return;
				}

				this.Status = TransferJobStatus.Retrying;

				try
				{
					int minDataRate = this.ChangedMinDataRateMbps;
					int targetDataRate = this.ChangedTargetDataRateMbps;

					// The rates are cleared before failover so a failed OnJobRetry leaves no stale
					// rate, then reapplied to the new connection only if one was set earlier.
					this.ChangedMinDataRateMbps = 0;
					this.ChangedTargetDataRateMbps = 0;

					this.OnJobRetry(TransferConstants.DefaultWaitTimeout, token);

					if (minDataRate > 0 || targetDataRate > 0)
					{
						this.ChangeDataRate(minDataRate, targetDataRate, token);
					}
				}
				finally
				{
					// Running is restored even if failover throws, so the next retry can run again
					// because the guard above only skips Running or Retrying.
					this.Status = TransferJobStatus.Running;
				}
			}
		}

		/// <summary>
		/// Called by the policy after each failed attempt. Setting RetryPending lets
		/// HandlePolicyJobRetry run failover on the next attempt. Statistics are saved and the
		/// retry counter is incremented before the retry is published, so subscribers see the new
		/// attempt number.
		/// </summary>
		private void HandlePolicyJobException(int maxAttempts, bool retryingJob)
		{
			lock (TransferJobBase.SyncRoot)
			{
				this.Status = TransferJobStatus.RetryPending;
				if (!retryingJob)
				{
					this.JobService.SaveStatistics();
					this.JobService.IncrementRetryAttempt();
					this.Request.Context?.PublishTransferJobRetry(
						this.Request,
						this.JobService.Statistics.RetryAttempt,
						maxAttempts);
				}

				this.Request.Context?.Clear(true);
			}
		}

		/// <summary>
		/// Makes the local side of the path absolute, against the process working directory. The
		/// remote side goes through a resolver only when one exists. Downloads resolve the source,
		/// uploads resolve the target.
		/// </summary>
		private void ResolvePath(TransferPath path)
		{
			if (path.Direction == TransferDirection.Download)
			{
				if (!this.FileSystemService.IsPathRooted(path.TargetPath))
				{
					path.TargetPath = this.FileSystemService.GetFullPath(path.TargetPath);
				}

				if (this.SourcePathResolver != null)
				{
					path.SourcePath = this.SourcePathResolver.ResolvePath(path.SourcePath);
				}
			}

			if (path.Direction == TransferDirection.Upload)
			{
				if (!this.FileSystemService.IsPathRooted(path.SourcePath))
				{
					path.SourcePath = this.FileSystemService.GetFullPath(path.SourcePath);
				}

				if (this.TargetPathResolver != null)
				{
					path.TargetPath = this.TargetPathResolver.ResolvePath(path.TargetPath);
				}
			}
		}

		/// <summary>
		/// Defaults the direction and target path from the request. The direction must be set
		/// before validation, because validation and resolution branch on it.
		/// </summary>
		private void PreparePath(TransferPath path)
		{
			if (path.Direction == TransferDirection.NotSpecified)
			{
				path.Direction = this.Request.Direction;
			}

			if (string.IsNullOrEmpty(path.SourcePath))
			{
				throw new ArgumentException(CoreStrings.SourcePathArgumentExceptionMessage, "path");
			}

			if (string.IsNullOrEmpty(path.TargetPath))
			{
				path.TargetPath = this.Request.TargetPath;

				if (string.IsNullOrEmpty(path.TargetPath))
				{
					throw new TransferException(CoreStrings.TargetPathArgumentExceptionMessage);
				}
			}
		}

		/// <summary>
		/// Paths run one at a time: prepare, validate, resolve, persist, notify. Invalid paths are
		/// skipped silently. Any exception stops the loop, so a retry runs the whole enumeration
		/// again, including paths that were already saved.
		/// </summary>
		private void AddPathsHelper(IEnumerable<TransferPath> paths, CancellationToken token)
		{
			foreach (var transferPath in paths)
			{
				token.ThrowIfCancellationRequested();

				this.PreparePath(transferPath);
				PathValidationResult validationResult = this.ValidatePath(transferPath);
				if (validationResult.IsOk)
				{
					this.ResolvePath(transferPath);
					this.JobService.Save(transferPath);
					this.OnPathAdded(transferPath, token);
				}
			}
		}

		private void AddPathsWaitAndRetry(
			IEnumerable<TransferPath> paths,
			CancellationToken token,
			bool resetRetryAttempt,
			int maxRetries)
		{
			this.WaitAndRetryWrapper(
				token,
				() => { return CoreStrings.TransferJobBaseAddPathsFailureMessage; },
				() => { this.AddPathsHelper(paths, token); },
				resetRetryAttempt,
				maxRetries);
		}

		/// <summary>
		/// Cancel failures are logged and swallowed unless fatal, so a cancel triggered from
		/// Dispose or a finally block does not hide the original outcome.
		/// </summary>
		private void TryCancelJob(bool isDisposing)
		{
			try
			{
				this.OnJobCanceled(isDisposing);
			}
			catch (Exception e)
			{
				this.Log.LogTransferWarning(e, this.Request, "An attempt to cancel the job failed.");

				if (e.IsFatalException())
				{
					throw;
				}
			}
		}

		private void WaitAndRetryWrapper(
			CancellationToken token,
			Func<string> onException,
			Action onExecute,
			bool resetRetryAttempt)
		{
			this.WaitAndRetryWrapper(token, onException, onExecute, resetRetryAttempt, this.maxJobRetryAttempts);
		}

		private void WaitAndRetryWrapper(
			CancellationToken token,
			Func<string> onException,
			Action onExecute,
			bool resetRetryAttempt,
			int maxRetries)
		{
			this.WaitAndRetryWrapper(
				token,
				onException,
				() =>
					{
						onExecute();
						return 0;
					},
				resetRetryAttempt,
				maxRetries);
		}

		/// <summary>
		/// Sync retry core. Runs onExecute up to maxRetryAttempts + 1 times, waiting by the
		/// request's retry strategy (exponential backoff by default) between attempts. On success
		/// it optionally resets the stored retry attempt.
		/// </summary>
		private void WaitAndRetryWrapper<T>(
			CancellationToken token,
			Func<string> onException,
			Func<T> onExecute,
			bool resetRetryAttempt,
			int maxRetryAttempts)
		{
			var localRetryCount = 0;

			IRetryStrategy retryStrategy = this.Request.RetryStrategy ?? RetryStrategies.CreateExpBackoffStrategy();

			PolicyBuilder policy = TransferJobBase.CreateRetryPolicy();

			try
			{
				policy.WaitAndRetry(
							maxRetryAttempts,
							retryStrategy.Calculation,
							(exception, timespan, context) =>
								{
									// Incremented before the next attempt runs, so
									// HandlePolicyJobRetry sees a positive count only on retries
									// and never on the first execution.
									localRetryCount++;
									this.Log.LogTransferError(exception, this.Request, $"Retry - {{Timespan}} - {onException()}.", timespan);
									this.HandlePolicyJobException(maxRetryAttempts, false);
								})
						.Execute(
							ct =>
								{
									token.ThrowIfCancellationRequested();

									this.HandlePolicyJobRetry(localRetryCount, token);

									onExecute();
									if (resetRetryAttempt)
									{
										this.JobService.ResetRetryAttempt();
									}
								},
							token);
			}
			catch (OperationCanceledException e)
			{
				this.Log.LogInformation(e, "The transfer job has been canceled.");
				throw;
			}
			finally
			{
				// Cancellation requested during or after execution still notifies the job, even
				// when the policy completed without throwing.
				if (token.IsCancellationRequested)
				{
					this.TryCancelJob(false);
				}
			}
		}

		private Task WaitAndRetryWrapperAsync(
			CancellationToken token,
			Func<string> onException,
			Action onExecute,
			bool resetRetryAttempt,
			bool bypassHandlingCheck)
		{
			return this.WaitAndRetryWrapperAsync(
				token,
				onException,
				localRetryCount =>
					{
						onExecute();
						return 0;
					},
				resetRetryAttempt,
				bypassHandlingCheck);
		}

		/// <summary>
		/// Async retry core. Always retries up to the configured job maximum and passes the current
		/// retry count to the delegate so callers can decide when the final attempt has been
		/// reached. When bypassHandlingCheck is true, no status change, statistics save or failover
		/// happens between attempts.
		/// </summary>
		private Task<T> WaitAndRetryWrapperAsync<T>(
			CancellationToken token,
			Func<string> onException,
			Func<int, T> onExecute,
			bool resetRetryAttempt,
			bool bypassHandlingCheck)
		{
			var localRetryCount = 0;

			IRetryStrategy retryStrategy = this.Request.RetryStrategy ?? RetryStrategies.CreateExpBackoffStrategy();

			PolicyBuilder policy = TransferJobBase.CreateRetryPolicy();

			try
			{
				// Because the policy runs through Task.FromResult, the delegate runs on the
				// calling thread, and exceptions thrown once retries run out surface in the
				// returned task instead of being thrown here.
				return policy.WaitAndRetryAsync(
							                  this.maxJobRetryAttempts,
							                  retryStrategy.Calculation,
							                  (exception, timespan, context) =>
								                  {
										              localRetryCount++;

									                  this.Log.LogTransferError(
															exception,
															this.Request,
															$"Retry number: {localRetryCount} - {timespan} - {onException()}.");

										              if (!bypassHandlingCheck)
										              {
											              this.HandlePolicyJobException(this.maxJobRetryAttempts, false);
										              }
											      })
						              .ExecuteAsync(
							                  ct =>
								                  {
									                  token.ThrowIfCancellationRequested();

									                  if (!bypassHandlingCheck)
									                  {
										                  this.HandlePolicyJobRetry(localRetryCount, token);
									                  }

									                  // localRetryCount is 0 on the first attempt and
									                  // equals the number of handled failures so far, so
									                  // CompleteAsync sees maxJobRetryAttempts only on the
									                  // last permitted attempt.
									                  T result = onExecute(localRetryCount);
									                  if (resetRetryAttempt)
									                  {
										                  this.JobService.ResetRetryAttempt();
									                  }

									                  return Task.FromResult(result);
								                  },
							                  token);
			}
			catch (OperationCanceledException e)
			{
				this.Log.LogInformation(e, "The transfer job has been canceled.");
				throw;
			}
			finally
			{
				// This finally runs as soon as the task is returned, so it only sees cancellation
				// that was already requested by then.
				if (token.IsCancellationRequested)
				{
					this.TryCancelJob(false);
				}
			}
		}

		/// <summary>
		/// Drive logging and metric submission run for every terminal outcome of CompleteAsync,
		/// including cancellation.
		/// </summary>
		private void LogWhenTransferFinished(ITransferResult result, CancellationToken token)
		{
			this.LogLocalDriveInformation();

			this.SubmitTransferResultMetrics(result, token);
		}

		private void LogLocalDriveInformation()
		{
			var drives = DriveStatisticsRepository.GetAllDrives();
			foreach (var drive in drives)
			{
				this.Log.LogTransferInformation(
					this.Request,
					CoreStrings.LocalDriveInformation,
					drive.Name,
					drive.DriveType,
					drive.TotalFreePercent,
					drive.TotalFreeSpace,
					drive.ErrorMessage);
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage(
			"Microsoft.Design",
			"CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "Submitting APM metrics is a fire and forget operation.")]
		private void SubmitTransferResultMetrics(ITransferResult result, CancellationToken token)
		{
			if (!this.Request.SubmitApmMetrics)
			{
				return;
			}

			Task submitTask = Task.Run(
				() =>
					{
						try
						{
							// The returned inner task is unwrapped by Task.Run, so waiting on
							// submitTask also waits for the metric submission itself.
							return this.ServiceFactory.CreateApmMetricsService().SubmitTransferResultMetricsAsync(result, token);
						}
						catch (Exception e)
						{
							if (e.IsFatalException())
							{
								throw;
							}

							this.Log.LogWarning(e, "Failed to submit the job APM metrics.");

							return Task.CompletedTask;
						}
					},
				token);

			// With fire-and-forget enabled, a failure in the task is never observed here.
			// Otherwise the call blocks until submission finishes, logs non-fatal failures, and
			// rethrows a task cancellation.
			if (GlobalSettings.Instance.ApmFireAndForgetEnabled)
			{
				return;
			}

			try
			{
				submitTask.GetAwaiter().GetResult();
			}
			catch (TaskCanceledException)
			{
				throw;
			}
			catch (Exception e)
			{
				if (e.IsFatalException())
				{
					throw;
				}

				this.Log.LogWarning(e, "Failed waiting for the job APM metrics to complete.");
			}
		}
	}
}
