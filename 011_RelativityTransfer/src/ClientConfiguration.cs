using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>
	///     Internal use only.
	/// </summary>
	[Serializable]
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix",
		Justification = "The name is more appropriate for its usage.")]
	public class ClientConfiguration : Dictionary<string, object>
	{
		public const bool DefaultPermissionErrorsRetry = false;
		public const bool DefaultBadPathErrorsRetry = false;
		public const FileTransferHint DefaultFileTransferHint = FileTransferHint.Natives;
		public const bool DefaultFileNotFoundErrorsDisabled = false;
		public const bool DefaultFileNotFoundErrorsRetry = true;

		/// <summary>
		///     The default file system chunk size. A value of 0 represents whole byte transfers.
		/// </summary>
		public const int DefaultFileSystemChunkSize = 16384;

		/// <summary>
		///     The default HTTP chunk size. A value of 0 represents whole byte transfers.
		/// </summary>
		public const int DefaultHttpChunkSize = 102400;
		public const double DefaultHttpTimeoutSeconds = 300.0;
		public const int DefaultMinDataRateMbps = 0;

		/// <summary>
		///     Gets the default maximum number of parallel transfer jobs to allow.
		/// </summary>
		public const int DefaultMaxJobParallelism = 1;

		/// <summary>
		///     The default transfer retry attempts
		/// </summary>
		public const int DefaultMaxJobRetryAttempts = 3;

		/// <summary>
		///     The default HTTP REST transfer retry attempts
		/// </summary>
		public const int DefaultMaxHttpRetryAttempts = 5;

		public const bool DefaultOverWriteFiles = true;
		public const bool DefaultPreserveDates = true;
		public const int DefaultTargetDataRateMbps = 100;
		public const bool DefaultTransferEmptyDirectories = false;
		public const bool DefaultValidateSourcePaths = false;
		private const bool DefaultSavingMemoryMode = false;

		/// <summary>
		///     Create a new configuration based on settings defaults.
		/// </summary>
		public ClientConfiguration()
		{
			Initialize(true);
		}

		/// <summary>
		///     Create a new configuration based on a previous instance.
		/// </summary>
		/// <param name="dictionary">The existing configuration.</param>
		public ClientConfiguration(IDictionary<string, object> dictionary)
			: base(dictionary)
		{
			Initialize(false);
		}

		/// <summary>
		///     Create a new configuration based on a previous instance.
		/// </summary>
		/// <param name="configuration">The existing configuration.</param>
		public ClientConfiguration(ClientConfiguration configuration)
			: base(configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			// Handle these special cases immediately.

			CookieContainer = configuration.CookieContainer;
			Credential = configuration.Credential;
			TargetFileShare = configuration.TargetFileShare;

			Initialize(false);
		}

		/// <summary>
		///     Create a new configuration from default settings.
		/// </summary>
		/// <param name="clientId">The unique id of the client.</param>
		/// <param name="client">The client.</param>
		public ClientConfiguration(Guid clientId, WellKnownTransferClient client)
		{
			if (clientId == Guid.Empty)
			{
				throw new ArgumentException(CoreStrings.ClientIdArgumentExceptionMessage, "clientId");
			}

			ClientId = clientId;
			Client = client;

			Initialize(true);
		}

		/// <summary>
		///     Create a new configuration from default settings.
		/// </summary>
		/// <param name="clientId">The unique id of the client.</param>
		/// <param name="client">The client.</param>
		/// <param name="cookieContainer">The cookie container.</param>
		public ClientConfiguration(Guid clientId, WellKnownTransferClient client, CookieContainer cookieContainer)
		{
			if (clientId == Guid.Empty)
			{
				throw new ArgumentException(CoreStrings.ClientIdArgumentExceptionMessage, "clientId");
			}

			if (cookieContainer == null)
			{
				throw new ArgumentException(CoreStrings.ClientIdArgumentExceptionMessage, "cookieContainer");
			}

			ClientId = clientId;
			Client = client;
			CookieContainer = cookieContainer;

			Initialize(true);
		}

#if !DOTNET5
		/// <summary>
		///     For internal serialization use.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected ClientConfiguration(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
#endif

		/// <summary>
		///     Enable or disable whether to retry intermittent
		///     <see cref="TransferPathStatus.BadPathError">I/O errors</see>
		///     or treat as a fatal error. Default value is <c>false</c>.
		/// </summary>
		[ConfigurationDoc(
			"bad-path-errors-retry",
			"Enable or disable whether to retry intermittent TransferPathStatus.BadPathError I/O errors or treat as a fatal error.",
			false)]
		public bool BadPathErrorsRetry
		{
			get { return this.GetBooleanValue("bad-path-errors-retry", DefaultBadPathErrorsRetry); }
			set { this["bad-path-errors-retry"] = value; }
		}

		// BCP folder config options

		/// <summary>
		///     Gets or sets the name of the folder, located at the root of the file shares, where all bulk-load (BCP) files
		///     and subfolders are stored.
		/// </summary>
		[ConfigurationDoc(
			"bcp-root-folder",
			"The name of the folder, located at the root of the file shares, where all bulk-load files are stored.")]
		public string BcpRootFolder
		{
			get { return this.GetStringValue("bcp-root-folder", null); }
			set { this["bcp-root-folder"] = value; }
		}

		/// <summary>
		///     The well-known transfer client value. This is automatically set when the transfer client is
		///     constructed via best-fit strategy.
		/// </summary>
		[ConfigurationDoc("client",
			"The well-known transfer client value. This is automatically set when the transfer client is constructed via best-fit strategy.",
			WellKnownTransferClient.Unassigned, typeof (WellKnownTransferClient))]
		public WellKnownTransferClient Client
		{
			get { return this.GetEnumValue("client", WellKnownTransferClient.Unassigned); }
			set { this["client"] = value.ToString(); }
		}

		/// <summary>
		///     The transfer client unique identifier. This is automatically set when the transfer client is
		///     constructed via best-fit strategy.
		/// </summary>
		[ConfigurationDoc("client-id",
			"The transfer client unique identifier. This is automatically set when the transfer client is constructed via best-fit strategy.",
			"00000000-0000-0000-0000-000000000000")]
		public Guid ClientId
		{
			get { return this.GetGuidValue("client-id", Guid.Empty); }
			set { this["client-id"] = value.ToString(); }
		}

		/// <summary>
		///     Gets or sets the cookie container, which may contain reusable cookies.
		/// </summary>
		public CookieContainer CookieContainer { get; set; }

		/// <summary>
		///     Gets or set the credential that maybe required by a transfer client to access a source or target resource.
		/// </summary>
		public Credential Credential { get; set; }

		/// <summary>
		///     Enable or disable whether to treat missing files as warnings or errors. Default value is <c>false</c>.
		/// </summary>
		[ConfigurationDoc(
			"file-not-found-errors-disabled",
			"Enable or disable whether to treat missing files as warnings or errors.",
			false)]
		public bool FileNotFoundErrorsDisabled
		{
			get
			{
				return this.GetBooleanValue("file-not-found-errors-disabled", DefaultFileNotFoundErrorsDisabled);
			}
			set { this["file-not-found-errors-disabled"] = value; }
		}

		/// <summary>
		///     Enable or disable whether to retry missing file errors. Default value is <c>true</c>.
		/// </summary>
		[ConfigurationDoc(
			"file-not-found-errors-retry",
			"Enable or disable whether to retry missing file errors.",
			DefaultFileNotFoundErrorsRetry)]
		public bool FileNotFoundErrorsRetry
		{
			get { return this.GetBooleanValue("file-not-found-errors-retry", DefaultFileNotFoundErrorsRetry); }
			set { this["file-not-found-errors-retry"] = value; }
		}

		/// <summary>
		///     The size of each chunk transferred over file system clients. The format is a integer value represent bytes. The
		///     default value is <value>16384</value> bytes. A value of 0, represent whole byte transfers.
		/// </summary>
		[ConfigurationDoc("file-system-chunk-size",
			"The size of each byte chunk transferred over file-system based transfer clients.",
			DefaultFileSystemChunkSize)]
		public int FileSystemChunkSize
		{
			get { return this.GetInt32Value("file-system-chunk-size", DefaultFileSystemChunkSize); }
			set { this["file-system-chunk-size"] = value.ToString(); }
		}

		/// <summary>
		///     The hint provided to the transfer client that indicates what type of transfer workflow is being requested.
		///     This is generally used by transfer clients to tune and optimize the transfer.
		/// </summary>
		[ConfigurationDoc("file-transfer-hint",
			"The hint provided to the transfer client that indicates what type of transfer workflow is being requested. This is generally used by transfer clients to tune and optimize the transfer.",
			FileTransferHint.Natives, typeof (FileTransferHint))]
		public FileTransferHint FileTransferHint
		{
			get { return this.GetEnumValue("file-transfer-hint", DefaultFileTransferHint); }
			set { this["file-transfer-hint"] = value; }
		}

		/// <summary>
		///     The size of each chunk transferred over HTTP clients. The format is a integer value represent bytes. The
		///     default value is <value>102400</value> bytes. A value of 0, represent whole byte transfers.
		/// </summary>
		[ConfigurationDoc("http-chunk-size",
			"The size of each byte chunk transferred over HTTP based transfer clients.",
			DefaultHttpChunkSize)]
		public int HttpChunkSize
		{
			get { return this.GetInt32Value("http-chunk-size", DefaultHttpChunkSize); }
			set { this["http-chunk-size"] = value.ToString(); }
		}

		/// <summary>
		///     The timeout, in seconds, for an HTTP or REST service call.
		/// </summary>
		[ConfigurationDoc("http-timeout-seconds", "The timeout, in seconds, for an HTTP or REST service call.",
			DefaultHttpTimeoutSeconds)]
		public double HttpTimeoutSeconds
		{
			get { return this.GetDoubleValue("http-timeout-seconds", DefaultHttpTimeoutSeconds); }
			set { this["http-timeout-seconds"] = value.ToString(CultureInfo.InvariantCulture); }
		}

		/// <summary>
		///     The maximum number of retry attempts for an HTTP or REST service call.
		/// </summary>
		/// <remarks>
		///     The default value is <value>5</value>. A zero value represents a fatal error upon the first HTTP or REST
		///     service call failure.
		/// </remarks>
		[ConfigurationDoc("max-http-retry-attempts",
			"The maximum number of retry attempts for an HTTP or REST service call.",
			DefaultMaxHttpRetryAttempts)]
		public int MaxHttpRetryAttempts
		{
			get { return this.GetInt32Value("max-http-retry-attempts", DefaultMaxHttpRetryAttempts); }
			set { this["max-http-retry-attempts"] = value.ToString(); }
		}

		/// <summary>
		///     Gets the maximum number of threads used to transfer all paths contained within the transfer job queue,
		///     default values is <value>1</value>.
		/// </summary>
		[ConfigurationDoc("max-job-parallelism",
			"The maximum number of threads used to transfer all paths contained within the transfer job queue.",
			DefaultMaxJobParallelism)]
		public int MaxJobParallelism
		{
			get { return this.GetInt32Value("max-job-parallelism", DefaultMaxJobParallelism); }
			set { this["max-job-parallelism"] = value.ToString(); }
		}

		/// <summary>
		///     The maximum number of transfer job retry attempts. The default value is <c>3</c>.
		/// </summary>
		[ConfigurationDoc("max-job-retry-attempts", "The maximum number of transfer job retry attempts.",
			DefaultMaxJobRetryAttempts)]
		public int MaxJobRetryAttempts
		{
			get { return this.GetInt32Value("max-job-retry-attempts", DefaultMaxJobRetryAttempts); }
			set { this["max-job-retry-attempts"] = value.ToString(); }
		}

		/// <summary>
		///     The minimum data rate in Mbps unit. This isn't supported by all clients but considered a hint to clients that
		///     support configurable data rates.
		/// </summary>
		[ConfigurationDoc("min-data-rate-mbps",
			"The minimum data rate in Mbps unit. This isn't supported by all clients but considered a hint to clients that support configurable data rates.",
			DefaultMinDataRateMbps)]
		public int MinDataRateMbps
		{
			get { return this.GetInt32Value("min-data-rate-mbps", DefaultMinDataRateMbps); }
			set { this["min-data-rate-mbps"] = value.ToString(); }
		}

		/// <summary>
		///     Enable or disable whether to overwrite files at the target path. The transfer job will fail when this option is
		///     disabled and target paths already exist. Default value is <c>true</c>.
		/// </summary>
		[ConfigurationDoc("overwrite-files",
			"Enable or disable whether to overwrite files at the target path. The transfer job will fail when this option is disabled and target paths already exist.",
			DefaultOverWriteFiles)]
		public bool OverwriteFiles
		{
			get { return this.GetBooleanValue("overwrite-files", DefaultOverWriteFiles); }
			set { this["overwrite-files"] = value.ToString(); }
		}

		/// <summary>
		///     Enable or disable whether to retry transferring files that fail due to permission or file access errors. Default
		///     value is <c>false</c>.
		/// </summary>
		[ConfigurationDoc(
			"permission-errors-retry",
			"Enable or disable whether to retry transferring files that fail due to permission or file access errors.",
			false)]
		public bool PermissionErrorsRetry
		{
			get { return this.GetBooleanValue("permission-errors-retry", DefaultPermissionErrorsRetry); }
			set { this["permission-errors-retry"] = value; }
		}

		/// <summary>
		///     Enable or disable whether to preserve file created, modified, and access times. Default value is <c>true</c>.
		/// </summary>
		[ConfigurationDoc("preserve-dates", "Enable or disable whether to preserve file created, modified, and access times.",
			DefaultPreserveDates)]
		public bool PreserveDates
		{
			get { return this.GetBooleanValue("preserve-dates", DefaultPreserveDates); }
			set { this["preserve-dates"] = value.ToString(); }
		}

		/// <summary>
		///     The optional path used during auto-configuration to allow each potential client perform
		///     additional support checks. This is typically used when a client is supported but may not
		///     have access or proper configuration to the specified path.
		/// </summary>
		[ConfigurationDoc("support-check-path",
			"The optional path used during auto-configuration to allow each potential client perform additional support checks. This is typically used when a client is supported but may not have access or proper configuration to the specified path."
			)]
		public string SupportCheckPath
		{
			get { return this.GetStringValue("support-check-path", null); }
			set { this["support-check-path"] = value; }
		}

		/// <summary>
		///     The target data rate in Mbps unit. This isn't supported by all clients but considered a hint to clients that
		///     support configurable data rates. The default value is <value>100</value>. A value of 0, represents an unlimited
		///     data rate.
		/// </summary>
		[ConfigurationDoc("target-data-rate-mbps",
			"The target data rate in Mbps unit. This isn't supported by all clients but considered a hint to clients that support configurable data rates.",
			DefaultTargetDataRateMbps)]
		public int TargetDataRateMbps
		{
			get { return this.GetInt32Value("target-data-rate-mbps", DefaultTargetDataRateMbps); }
			set { this["target-data-rate-mbps"] = value.ToString(); }
		}

		/// <summary>
		///     Gets or sets the file share destination configuration.
		/// </summary>
		public RelativityFileShareBase TargetFileShare { get; set; }

		/// <summary>
		///     Enable or disable whether to transfer empty directories. Default value is <c>false</c>.
		/// </summary>
		[ConfigurationDoc("transfer-empty-directories",
			"Enable or disable whether to transfer empty directories.",
			false)]
		public bool TransferEmptyDirectories
		{
			get { return this.GetBooleanValue("transfer-empty-directories", DefaultTransferEmptyDirectories); }
			set { this["transfer-empty-directories"] = value; }
		}

		/// <summary>
		///     The directory where transfer clients can store more detailed transfer logs separate from
		///     standard logging.
		/// </summary>
		[ConfigurationDoc("transfer-log-directory",
			"The directory where transfer clients can store more detailed transfer logs separate from standard logging.")]
		public string TransferLogDirectory
		{
			get { return this.GetStringValue("transfer-log-directory", null); }
			set { this["transfer-log-directory"] = value; }
		}

		/// <summary>
		///     Enable or disable whether to validate source paths before adding to the transfer job queue. When enabled, this can be
		///     an expensive operation if the dataset contains a large number of files. Default value is <value>false</value>.
		/// </summary>
		[ConfigurationDoc("validate-source-paths",
			"Enable or disable whether to validate source paths before adding to the transfer job queue. When enabled, this can be an expensive operation if the dataset contains a large number of files.",
			DefaultValidateSourcePaths)]
		public bool ValidateSourcePaths
		{
			get { return this.GetBooleanValue("validate-source-paths", DefaultValidateSourcePaths); }
			set { this["validate-source-paths"] = value.ToString(CultureInfo.InvariantCulture); }
		}

		/// <summary>
		///     Enable or disable whether to store paths already successfully transferred.
		///     Turning this setting on prevents memory leaks.
		///     Default value is <value>false</value>.
		/// </summary>
		[ConfigurationDoc("saving-memory-mode",
			"Turn on memory saving mode which will prevent Transfer-API to store extensive number of already successfully transferred paths.",
			DefaultSavingMemoryMode)]
		public bool SavingMemoryMode
		{
			get { return this.GetBooleanValue("saving-memory-mode", DefaultSavingMemoryMode); }
			set { this["saving-memory-mode"] = value.ToString(CultureInfo.InvariantCulture); }
		}

		/// <summary>
		///     Gets the configuration docs from the configuration reflected property attribute.
		/// </summary>
		/// <param name="configuration">The client configuration.</param>
		/// <returns></returns>
		public static IEnumerable<ConfigurationDocAttribute> GetReflectedDocAttributes(ClientConfiguration configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			var results = new List<ConfigurationDocAttribute>();

			foreach (var pi in configuration.GetType().GetProperties())
			{
				foreach (var o in pi.GetCustomAttributes(true))
				{
					var attribute = o as ConfigurationDocAttribute;

					if (attribute != null)
					{
						results.Add(attribute);
					}
				}
			}

			return results;
		}

		/// <summary>
		///     Gets the configuration docs from the configuration reflected property attribute.
		/// </summary>
		/// <param name="configuration">The client configuration.</param>
		/// <returns></returns>
		public static IEnumerable<ConfigurationDocItem> GetReflectedDocItems(ClientConfiguration configuration)
		{
			return GetReflectedDocAttributes(configuration).Select(x => new ConfigurationDocItem(x));
		}

		/// <summary>
		///     Used to copy settings from another dictionary into the client settings. The specified properties are not
		///     verified in any way.
		/// </summary>
		/// <param name="properties">The properties.</param>
		public void Copy(IDictionary<string, object> properties)
		{
			Copy(properties, true);
		}

		/// <summary>
		///     Used to copy settings from another client configuration instance.
		/// </summary>
		/// <param name="properties"></param>
		/// <param name="overwrite">True to overwrite properties that allow it</param>
		public void Copy(IDictionary<string, object> properties, bool overwrite)
		{
			if (properties == null)
			{
				throw new ArgumentNullException("properties");
			}

			foreach (var property in new Dictionary<string, object>(properties))
			{
				if (overwrite || !ContainsKey(property.Key))
				{
					this[property.Key] = property.Value;
				}
			}
		}

		/// <summary>
		///     Used to copy settings from another client configuration instance.
		/// </summary>
		/// <param name="configuration"></param>
		/// <param name="overwrite">True to overwrite properties that allow it</param>
		public void Copy(ClientConfiguration configuration, bool overwrite)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			Copy((IDictionary<string, object>)configuration, overwrite);

			// Copy other things not held via dictionary

			if (configuration.CookieContainer != null)
			{
				CookieContainer = configuration.CookieContainer;
			}

			if (configuration.Credential != null)
			{
				Credential = configuration.Credential;
			}

			if (configuration.TargetFileShare != null)
			{
				TargetFileShare = configuration.TargetFileShare;
			}
		}

#if !DOTNET5
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
#endif

		private void Initialize(bool overwrite)
		{
			var dictionary = new Dictionary<string, object>
			{
				{"bad-path-errors-retry", DefaultBadPathErrorsRetry.ToString()},
				{"bcp-root-folder", string.Empty},
				{"file-not-found-errors-disabled", DefaultFileNotFoundErrorsDisabled.ToString(CultureInfo.InvariantCulture)},
				{"file-not-found-errors-retry", DefaultFileNotFoundErrorsRetry.ToString(CultureInfo.InvariantCulture)},
				{"file-system-chunk-size", DefaultFileSystemChunkSize.ToString()},
				{"file-transfer-hint", DefaultFileTransferHint.ToString()},
				{"http-chunk-size", DefaultHttpChunkSize.ToString()},
				{"http-timeout-seconds", DefaultHttpTimeoutSeconds.ToString(CultureInfo.InvariantCulture)},
				{"max-job-retry-attempts", DefaultMaxJobRetryAttempts.ToString()},
				{"max-job-parallelism", DefaultMaxJobParallelism.ToString()},
				{"max-http-retry-attempts", DefaultMaxHttpRetryAttempts.ToString()},
				{"min-data-rate-mbps", DefaultMinDataRateMbps.ToString()},
				{"overwrite-files", DefaultOverWriteFiles.ToString()},
				{"permission-errors-retry", DefaultPermissionErrorsRetry.ToString()},
				{"preserve-dates", DefaultPreserveDates.ToString()},
				{"support-check-path", string.Empty},
				{"target-data-rate-mbps", DefaultTargetDataRateMbps.ToString()},
				{"transfer-empty-directories", DefaultTransferEmptyDirectories},
				{"transfer-log-directory", string.Empty},
				{"validate-source-paths", DefaultValidateSourcePaths.ToString()}
			};

			Copy(dictionary, overwrite);

			// Always make sure that the cookie container is not null to avoid using
			// the lock convention everytime to verify access - even if its empty.
			if (CookieContainer == null)
			{
				CookieContainer = new CookieContainer();
			}
		}
	}
}
