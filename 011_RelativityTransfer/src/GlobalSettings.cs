namespace Relativity.Transfer
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Security.Cryptography;

    /// <summary>
    /// Provides global settings used by all transfer operations.
    /// </summary>
    public class GlobalSettings : IGlobalSettings
    {
        /// <summary>
        /// The default value for the ApmFireAndForgetEnabled property.
        /// <code>true</code> by default.
        /// </summary>
        public const bool DefaultApmFireAndForgetEnabled = true;

        /// <summary>
        /// The default value for the CacheExpiration property.
        /// </summary>
        public const double DefaultCacheExpirationInSeconds = 3600;

        /// <summary>
        /// The default value for the LogPackageSourceFiles property.
        /// <code>true</code> by default.
        /// </summary>
        public const bool DefaultLogPackageSourceFiles = true;

        /// <summary> 
        /// The default value for the MaxBytesPerBatch property.
        /// <code>107374182400</code> by default.
        /// </summary>
        public const long DefaultMaxBytesPerBatch = 107374182400L;

        /// <summary> 
        /// The default value for the MaxFilesPerBatch property.
        /// <code>50000</code> by default.
        /// </summary>
        public const long DefaultMaxFilesPerBatch = 50000;

        /// <summary> 
        /// The default value for the NodePageSize property.
        /// <code>100</code> by default.
        /// </summary>
        public const int DefaultNodePageSize = 100;

        /// <summary> 
        /// The default value for the PluginFileNameFilters property.
        /// <code>*.dll</code> by default.
        /// </summary>
        public const string DefaultPluginFileNameFilter = "*.dll";

        /// <summary> 
        /// The default value for the PluginFileNameMatch property.
        /// <code>Relativity.Transfer</code> by default.
        /// </summary>
        public const string DefaultPluginFileNameMatch = "Relativity.Transfer";

        /// <summary>
        /// The default value for the <see cref="CommandLineModeEnabled"/> property.
        /// The default value is <see langword="false"/>.
        /// </summary>
        public const bool DefaultCommandLineModeEnabled = false;

        /// <summary> 
        /// The default value for the PluginSearchOption property.
        /// <code>SearchOption.TopDirectoryOnly</code> by default.
        /// </summary>
        public const SearchOption DefaultPluginSearchOption = SearchOption.TopDirectoryOnly;

        /// <summary>
        /// The default value for the StatisticsLogEnabled property.
        /// <code>false</code> by default.
        /// </summary>
        public const bool DefaultStatisticsLogEnabled = false;

        /// <summary> 
        /// The default value for the StatisticsLogIntervalSeconds property.
        /// <code>2</code> by default.
        /// </summary>
        public const double DefaultStatisticsLogIntervalSeconds = 2;

        /// <summary> 
        /// The default value for the StatisticsMaxSamples property.
        /// <code>8</code> by default.
        /// </summary>
        public const int DefaultStatisticsMaxSamples = 8;

        /// <summary>
        /// The default value for the PrecalcCheckIntervalSeconds property. 
        /// <code>1</code> by default.
        /// </summary>
        public const double DefaultPrecalcCheckIntervalSeconds = 1;

        /// <summary> 
        /// The default value for the SkipTooLongPaths property.
        /// <code>false</code> by default.
        /// </summary>
        public const bool DefaultSkipTooLongPathError = false;
        
        /// <summary>
        /// The default value for the ValidateResolvedPaths property.
        /// <code>true</code> by default.
        /// </summary>
        public const bool DefaultValidateResolvedPaths = true;

        /// <summary>
        /// Defines the memory data scope protection for the ProtectedMemory class.
        /// <code>MemoryProtectionScope.SameProcess</code> by default.
        /// </summary>
        private const MemoryProtectionScope DefaultMemoryProtectionScope = MemoryProtectionScope.SameProcess;

        /// <summary>
        /// Patterns for cloud file share paths. Each one begins with a literal backslash, then
        /// captures an optional number after the share name and a T followed by three digits and an
        /// optional word character. Each instance copies them into its own list, so editing
        /// CloudFileShareRegexPatterns never alters this array.
        /// </summary>
        private static readonly string[] DefaultCloudFileShareRegexPatterns = new string[]
        {
            @"\\files(\d+)?.+(T\d{3}\w?)", // regex for standard, secondary and enterprise Files share
            @"\\bcp(\d+)?.+(T\d{3}\w?)",   // regex for standard, secondary and enterprise BCP share
        };

        /// <summary>
        /// Guards only the lazy creation in Instance. The property setters take no lock.
        /// </summary>
        private static readonly object SyncRoot = new object();

        private static GlobalSettings instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalSettings"/> class.
        /// </summary>
        /// <param name="applicationName">provide name which will be used by logs as application name prefix</param>
        private GlobalSettings(string applicationName)
        {
            // An empty name is rejected too, and both cases throw ArgumentNullException.
            if (string.IsNullOrEmpty(applicationName))
            {
                throw new ArgumentNullException("applicationName");
            }

            // Every setting is assigned here from its Default constant or member, so Instance
            // starts from the documented defaults.
            ApmFireAndForgetEnabled = DefaultApmFireAndForgetEnabled;
            ApplicationName = applicationName;
            CacheExpiration = TimeSpan.FromSeconds(DefaultCacheExpirationInSeconds);
            CommandLineModeEnabled = DefaultCommandLineModeEnabled;
            // The lists are copied, so Add or Remove on the instance lists leaves the defaults
            // untouched. DefaultFatalWebExceptionStatusCodes is a writable static field, so
            // changing it only affects an instance created after the change.
            FatalHttpStatusCodes = new List<HttpStatusCode>(DefaultFatalHttpStatusCodes);
            FatalHttpStatusCodeDetailedMessage = DefaultFatalHttpStatusCodeDetailedMessage;
            FatalWebExceptionStatusCodes = new List<WebExceptionStatus>(DefaultFatalWebExceptionStatusCodes);
            FatalWebExceptionStatusCodeDetailedMessage = DefaultFatalWebExceptionStatusCodeDetailedMessage;
            CloudFileShareRegexPatterns = new List<string>(DefaultCloudFileShareRegexPatterns);
            LogPackageSourceFiles = DefaultLogPackageSourceFiles;
            MaxBytesPerBatch = DefaultMaxBytesPerBatch;
            MaxFilesPerBatch = DefaultMaxFilesPerBatch;
            MemoryProtectionScope = DefaultMemoryProtectionScope;
            NodePageSize = DefaultNodePageSize;
            // Touches the file system during construction. GetWorkingDirectory sets the order of
            // fallbacks.
            PluginDirectory = GetWorkingDirectory();
            PluginFileNameFilter = DefaultPluginFileNameFilter;
            PluginFileNameMatch = DefaultPluginFileNameMatch;
            PluginSearchOption = DefaultPluginSearchOption;
            PrecalcCheckIntervalSeconds = DefaultPrecalcCheckIntervalSeconds;
            SkipTooLongPaths = DefaultSkipTooLongPathError;
            StatisticsLogEnabled = DefaultStatisticsLogEnabled;
            StatisticsLogIntervalSeconds = DefaultStatisticsLogIntervalSeconds;
            StatisticsMaxSamples = DefaultStatisticsMaxSamples;
            // Captured once, so later changes to the TMP or TEMP environment variables do not move
            // TempDirectory.
            TempDirectory = Path.GetTempPath();
            ValidateResolvedPaths = DefaultValidateResolvedPaths;
        }
        
        /// <summary>
        /// Gets The default value for the FatalHttpStatusCodes property.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "This is OK.")]
        public static IEnumerable<HttpStatusCode> DefaultFatalHttpStatusCodes
        {
            // Returns a new list on every read, so callers cannot change the defaults through it.
            get
            {
                return new List<HttpStatusCode>
                {
                    HttpStatusCode.BadRequest,
                    HttpStatusCode.Forbidden,
                    HttpStatusCode.Unauthorized
                };
            }
        }

        /// <summary>
        /// Gets the default callback message for specific HTTP status codes.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "This is OK.")]
        public static Func<HttpStatusCode, string> DefaultFatalHttpStatusCodeDetailedMessage
        {
            get
            {
                // Codes without a mapping return string.Empty, never null. A new delegate is built
                // on every read.
                return (statusCode) =>
                {
                    switch (statusCode)
                    {
                        case HttpStatusCode.BadRequest:
                            return Resources.CoreStrings.HttpBadRequestFatalMessage;
                        case HttpStatusCode.Forbidden:
                            return Resources.CoreStrings.HttpForbiddenFatalMessage;
                        case HttpStatusCode.Unauthorized:
                            return Resources.CoreStrings.HttpUnauthorizedFatalMessage;
                        default:
                            return string.Empty;
                    }
                };
            }
        }

        /// <summary>
        /// The default value for the FatalWebExceptionStatusCodes property.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "This is OK.")]
        public static IEnumerable<WebExceptionStatus> DefaultFatalWebExceptionStatusCodes = new List<WebExceptionStatus>
        {
            WebExceptionStatus.TrustFailure
        };

        /// <summary>
        /// Gets the default callback message for specific WebExceptionStatus codes.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "This is OK.")]
        public static Func<WebExceptionStatus, string> DefaultFatalWebExceptionStatusCodeDetailedMessage
        {
            get
            {
                return (statusCode) =>
                {
                    switch (statusCode)
                    {
                        case WebExceptionStatus.TrustFailure:
                            return Resources.CoreStrings.WebExceptionTrustFailureMessage;
                        default:
                            return string.Empty;
                    }
                };
            }
        }

        /// <summary>
        /// Gets the global transfer settings instance.
        /// </summary>
        public static GlobalSettings Instance
        {
            // The outer test skips the lock once the instance exists. The inner test stops two
            // threads that both saw null from each building an instance.
            get
            {
                if (instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (instance == null)
                        {
                            // This is the only place an instance is built, since the constructor
                            // is private. The name can be changed later through ApplicationName,
                            // but LogExtensions keeps the value it read when it was first
                            // initialized.
                            instance = new GlobalSettings("TAPI");
                        }
                    }
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets or sets whether the APM tasks should run with no callbacks specified to Task.FromAsync.
        /// </summary>
        public bool ApmFireAndForgetEnabled { get; set; }

        /// <summary>
        /// Gets or sets the application name.
        /// </summary>
        /// <remarks>This value is sent in HTTP requests.</remarks>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Gets or sets the fallback expiration for cached tokens.
        /// </summary>
        public TimeSpan CacheExpiration { get; set; }

        /// <summary>
        /// Gets all the file directory share patterns for cloud instances.
        /// </summary>
        public IList<string> CloudFileShareRegexPatterns { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the slient mode is enabled.
        /// The default value is <see langword="false"/>.
        /// </summary>
        public bool CommandLineModeEnabled { get; set; }

        /// <summary>
        /// Gets a collection of HTTP status codes that should fail and not retry.
        /// </summary>
        public IList<HttpStatusCode> FatalHttpStatusCodes { get; }

        /// <summary>
        /// Gets the message to return when a fatal status code has been encountered.
        /// </summary>
        public Func<HttpStatusCode, string> FatalHttpStatusCodeDetailedMessage { get; set; }

        /// <summary>
        /// Gets a collection of WebException statuses that should fail and not retry.
        /// </summary>
        public IList<WebExceptionStatus> FatalWebExceptionStatusCodes { get; }

        /// <summary>
        /// Gets the message to return when a fatal status code has been encountered.
        /// </summary>
        public Func<WebExceptionStatus, string> FatalWebExceptionStatusCodeDetailedMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether log package source files.
        /// </summary>
        public bool LogPackageSourceFiles { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of bytes per batch required to make the transfer.
        /// </summary>
        public long MaxBytesPerBatch { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of files per batch required to make the transfer.
        /// </summary>
        public long MaxFilesPerBatch { get; set; }

        /// <summary>
        /// Gets or sets the required memory data scope protection for the ProtectedMemory class.
        /// The default value is <see cref="MemoryProtectionScope.SameProcess"/>.
        /// </summary>
        public MemoryProtectionScope MemoryProtectionScope { get; set; }

        /// <summary>
        /// Gets or sets the number of results available when pulling source and destination nodes for transfer.
        /// </summary>
        public int NodePageSize { get; set; }

        /// <summary>
        /// Gets or sets the directory from which to load transfer plugins.
        /// </summary>
        /// <remarks>
        /// This value is initialized to the working directory.  If the working directory has less than 2 plugins loaded,
        /// the code will fallback to try browsing Assembly.CodeBase location.
        /// </remarks>
        public string PluginDirectory { get; set; }

        /// <summary>
        /// Gets or sets the file name filter used to determine which assemblies are loaded during transfer plugin discovery.
        /// </summary>
        public string PluginFileNameFilter { get; set; }

        /// <summary>
        /// Gets or sets the file name match used in <see cref="System.IO.Path.GetFileNameWithoutExtension"/> during plugin resolution.
        /// </summary>
        public string PluginFileNameMatch { get; set; }

        /// <summary>
        /// Gets or sets the search strategy for discovering transfer plugins.
        /// </summary>
        public SearchOption PluginSearchOption { get; set; }

        /// <summary>
        /// Gets or sets number of seconds in between each check of throttle for throughput.
        /// </summary>
        /// <remarks>
        /// This value should be large enough that the transfer has enough time to get sufficient data from which
        /// to calculate the transfer rate but small enough to throttle up or down at a reasonable interval.
        /// </remarks>
        public double PrecalcCheckIntervalSeconds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to skip over long paths without reporting them as errors.
        /// </summary>
        public bool SkipTooLongPaths { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the logger should listen for statistics handler to be raised.
        /// </summary>
        public bool StatisticsLogEnabled { get; set; }

        /// <summary>
        /// Gets or sets number of seconds in between log updates.
        /// </summary>
        public double StatisticsLogIntervalSeconds { get; set; }

        /// <summary>
        /// Gets or sets the number of samples to keep for statistics calculations.
        /// </summary>
        public int StatisticsMaxSamples { get; set; }

        /// <summary>
        /// Gets or sets the directory where temporary files will be placed.
        /// </summary>
        /// <remarks>
        /// This value defaults to <see cref="System.IO.Path.GetTempPath"/>.
        /// </remarks>
        public string TempDirectory { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether plugins should validate that all paths requested are actually valid
        /// before starting a transfer.
        /// </summary>
        public bool ValidateResolvedPaths { get; set; }

        /// <summary>
        /// Chooses the plugin directory in this order: the executing assembly's folder if it holds
        /// at least two DLLs, then the folder taken from CodeBase, then the process current
        /// directory.
        /// </summary>
        private static string GetWorkingDirectory()
        {
            Assembly asm = Assembly.GetExecutingAssembly();

            // Only ArgumentException is swallowed. IO or permission errors from GetFiles propagate
            // out of the constructor, and so out of the first read of Instance.
            try
            {
                // Location is empty for assemblies loaded from a byte array, and that case falls
                // through to CodeBase.
                if (!string.IsNullOrEmpty(asm.Location))
                {
                    string workdir = Path.GetDirectoryName(asm.Location);
                    if (!string.IsNullOrEmpty(workdir)
                        && Directory.GetFiles(workdir, DefaultPluginFileNameFilter).ToList().Count > 1)
                    {
                        return workdir;
                    }
                }
            }
            catch (ArgumentException)
            {
            }

            // CodeBase is a URI string. This branch returns its folder without counting DLLs.
            if (!string.IsNullOrEmpty(asm.CodeBase))
            {
                try
                {
                    // UriBuilder parses the URI, and UnescapeDataString turns escapes such as
                    // %20 back into characters. UriFormatException is not an
                    // ArgumentException, so it is not caught here.
                    UriBuilder uri = new UriBuilder(asm.CodeBase);
                    string path = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
                    if (!string.IsNullOrEmpty(path))
                    {
                        return path;
                    }
                }
                catch (ArgumentException)
                {
                }
            }

            // The last resort. It depends on the process current directory, which can change at
            // run time.
            return Environment.CurrentDirectory;
        }
    }
}
