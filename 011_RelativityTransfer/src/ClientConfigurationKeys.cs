/*
 * Public string constants that name the client configuration options, each a lower-case,
 * hyphen-separated key. They are const, so their values are copied into every assembly compiled
 * against them. Changing a value here only reaches those callers once they are rebuilt.
 */
namespace Relativity.Transfer
{
	public static class ClientConfigurationKeys
	{
		public const string BadPathErrorsRetry = "bad-path-errors-retry";
		public const string BcpRootFolder = "bcp-root-folder";
		public const string Client = "client";
		public const string ClientId = "client-id";
		/// <summary>
		/// Not-found errors have both a disabled key and a retry key, while bad-path and permission
		/// errors have only a retry key.
		/// </summary>
		public const string FileNotFoundErrorsDisabled = "file-not-found-errors-disabled";
		public const string FileNotFoundErrorsRetry = "file-not-found-errors-retry";
		public const string FileSystemChunkSize = "file-system-chunk-size";
		public const string FileTransferHint = "file-transfer-hint";
		public const string HttpChunkSize = "http-chunk-size";
		public const string HttpTimeoutSeconds = "http-timeout-seconds";
		public const string MaxJobParallelism = "max-job-parallelism";
		public const string MaxJobRetryAttempts = "max-job-retry-attempts";
		public const string MaxHttpRetryAttempts = "max-http-retry-attempts";
		public const string MinDataRateMbps = "min-data-rate-mbps";
		public const string OverwriteFiles = "overwrite-files";
		public const string PermissionErrorsRetry = "permission-errors-retry";
		public const string PreserveDates = "preserve-dates";
		public const string SupportCheckPath = "support-check-path";
		public const string TargetDataRateMbps = "target-data-rate-mbps";
		public const string TransferEmptyDirectories = "transfer-empty-directories";
		public const string TransferLogDirectory = "transfer-log-directory";
		public const string ValidateSourcePaths = "validate-source-paths";
		public const string SavingMemoryMode = "saving-memory-mode";
		public const string AscpVersion = "ascp-version";
		public const string UseAscp4 = "use-ascp4";
	}
}
