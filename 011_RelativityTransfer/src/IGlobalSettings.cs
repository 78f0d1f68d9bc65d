using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for supporting global settings consumed throughout the code base.
	/// </summary>
	internal interface IGlobalSettings
	{
		/// <summary>
		/// Gets or sets a value indicating whether to apply apm settings on fire and forget mode.
		/// </summary>
		bool ApmFireAndForgetEnabled { get; set; }

		/// <summary>
		/// Defines the name to use for the application.
		/// </summary>
		string ApplicationName { get; set; }

		/// <summary>
		/// Gets or sets the cache expiration.
		/// </summary>
		TimeSpan CacheExpiration { get; set; }

		/// <summary>
		/// Gets the cloud file share regex patterns.
		/// </summary>
		IList<string> CloudFileShareRegexPatterns { get; }

		/// <summary>
		/// Gets or sets a value indicating whether or not command line mode is enabled.
		/// </summary>
		bool CommandLineModeEnabled { get; set; }

		/// <summary>
		/// Gets the status codes received by the HttpClient that stop a transfer operation with a fatal error.
		/// </summary>
		IList<HttpStatusCode> FatalHttpStatusCodes { get; }

		/// <summary>
		/// Gets or sets the detailed explanation from a fatal HTTP status code.
		/// </summary>
		Func<HttpStatusCode, string> FatalHttpStatusCodeDetailedMessage { get; set; }

		/// <summary>
		/// Gets the web exception status codes that should stop execution for uploads and downloads.
		/// </summary>
		IList<WebExceptionStatus> FatalWebExceptionStatusCodes { get; }

		/// <summary>
		/// Gets or sets the detailed explanation from the status code of a fatal exception. 
		/// </summary>
		Func<WebExceptionStatus, string> FatalWebExceptionStatusCodeDetailedMessage { get; set; }

		/// <summary>
		/// Defines if the local source files should be uploaded or the hashed files for the directory.
		/// </summary>
		bool LogPackageSourceFiles { get; set; }

		/// <summary>
		/// Defines the maximum size of the batches in bytes.
		/// </summary>
		long MaxBytesPerBatch { get; set; }

		/// <summary>
		/// Defines the maximum files per batch.
		/// </summary>
		long MaxFilesPerBatch { get; set; }

		/// <summary>
		/// Gets or sets the memory protection scope.
		/// </summary>
		MemoryProtectionScope MemoryProtectionScope { get; set; }

		/// <summary>
		/// Defines the page size for requesting nodes.
		/// </summary>
		int NodePageSize { get; set; }

		/// <summary>
		/// Defines the directory for external plugins.
		/// </summary>
		string PluginDirectory { get; set; }

		/// <summary>
		/// Defines the specific name or wildcard pattern to use to match an assembly file to load as a plugin.
		/// </summary>
		string PluginFileNameFilter { get; set; }

		/// <summary>
		/// Defines the specific full file name to match an assembly file to load as a plugin. It overrides <see cref="PluginFileNameFilter" /> if both are set.
		/// </summary>
		string PluginFileNameMatch { get; set; }

		/// <summary>
		/// Defines the option for controlling the search that allows loading plugins.
		/// </summary>
		SearchOption PluginSearchOption { get; set; }

		/// <summary>
		/// Defines how often to calculate precalc transfer results in seconds.
		/// </summary>
		double PrecalcCheckIntervalSeconds { get; set; }

		/// <summary>
		/// Enables skipping paths that are too long for a remote share.
		/// </summary>
		bool SkipTooLongPaths { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether statistic log is enabled.
		/// </summary>
		bool StatisticsLogEnabled { get; set; }

		/// <summary>
		/// Gets or sets how often statistics are logged.
		/// </summary>
		double StatisticsLogIntervalSeconds { get; set; }

		/// <summary>
		/// Gets or sets the maximum number of historical <see cref="RunStatistic"/> samples to keep.
		/// </summary>
		int StatisticsMaxSamples { get; set; }

		/// <summary>
		/// Defines the temporary directory.
		/// </summary>
		string TempDirectory { get; set; }

		/// <summary>
		/// Enables resolving paths against the backend instance.
		/// </summary>
		bool ValidateResolvedPaths { get; set; }
	}
}
