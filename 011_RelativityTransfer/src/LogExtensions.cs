namespace Relativity.Transfer {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides convenience methods for logging in CLIENT.
    /// </summary>
    public static class LogExtensions {
        /// <summary>
        /// The four prefix templates are prepended to every caller template, and their placeholders
        /// are filled by position from the arrays built in LogInternal. Adding, removing or
        /// reordering a placeholder here needs the same change in the matching array there. The
        /// trailing " - " is the only separator between the prefix and the caller's message.
        /// </summary>
        private const string PrefixBatchTemplate =
            "Batch {BatchNumber} of {TotalBatchCount} - {ApplicationName} - {ClientRequestId} - {JobId} - {Direction} - ";

        /// <summary>
        /// Four placeholders, matched by the four-value array used in command-line mode for batched
        /// requests.
        /// </summary>
        private const string PrefixBatchNoIdsTemplate = "Batch {BatchNumber} of {TotalBatchCount} - {ApplicationName} - {Direction} - ";

        /// <summary>
        /// Four placeholders, matched by the four-value array used outside command-line mode when
        /// there are no batch numbers.
        /// </summary>
        private const string PrefixTemplate = "{ApplicationName} - {ClientRequestId} - {JobId} - {Direction} - ";

        /// <summary>
        /// Two placeholders. This is the shortest prefix, used in command-line mode when there are
        /// no batch numbers or there is no request.
        /// </summary>
        private const string PrefixNoIdsTemplate = "{ApplicationName} - {Direction} - ";

        /// <summary>
        /// One lock shared by every thread that logs through these helpers, so building the prefix
        /// and calling the log happen one at a time across the process.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Read once when this type's static fields are initialized, which also creates
        /// GlobalSettings.Instance if it does not exist yet. Setting ApplicationName afterwards
        /// does not change the prefix logged here.
        /// </summary>
        private static readonly string ApplicationNameCache = GlobalSettings.Instance.ApplicationName;

        /// <summary>
        /// Logs the statistics information.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="statistics">The latest transfer statistics.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">The <paramref name="request"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">The <paramref name="statistics"/> is <see langword="null" />.</exception>
        [Obsolete("This method is replaced by LogExtensions.LogTransferStatistics")]
        public static void LogStatistics2(this ITransferLog log, ITransferRequest request, ITransferStatistics statistics)
        {
            // The obsolete members below only forward their arguments unchanged to the LogTransfer
            // methods, so callers of the old names get the same output.
            LogTransferStatistics(log, request, statistics);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        [Obsolete("This method is replaced by LogExtensions.LogTransferDebug")]
        public static void LogDebug2(this ITransferLog log, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferDebug(log, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        [Obsolete("This method is replaced by LogExtensions.LogTransferDebug")]
        public static void LogDebug2(this ITransferLog log, Exception exception, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferDebug(log, exception, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        [Obsolete("This method is replaced by LogExtensions.LogTransferInformation")]
        public static void LogInformation2(this ITransferLog log, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferInformation(log, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        [Obsolete("This method is replaced by LogExtensions.LogTransferInformation")]
        public static void LogInformation2(this ITransferLog log, Exception exception, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferInformation(log, exception, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        [Obsolete("This method is replaced by LogExtensions.LogTransferWarning")]
        public static void LogWarning2(this ITransferLog log, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferWarning(log, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        [Obsolete("This method is replaced by LogExtensions.LogTransferWarning")]
        public static void LogWarning2(this ITransferLog log, Exception exception, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferWarning(log, exception, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        [Obsolete("This method is replaced by LogExtensions.LogTransferError")]
        public static void LogError2(this ITransferLog log, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferError(log, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        [Obsolete("This method is replaced by LogExtensions.LogTransferError")]
        public static void LogError2(this ITransferLog log, Exception exception, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferError(log, exception, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs the statistics information.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="statistics">The latest transfer statistics.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">The <paramref name="request"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">The <paramref name="statistics"/> is <see langword="null" />.</exception>
        public static void LogTransferStatistics(this ITransferLog log, ITransferRequest request, ITransferStatistics statistics)
        {
            // Arguments are checked before the StatisticsLogEnabled switch, so null arguments
            // throw even when statistics logging is off.
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            if (statistics == null)
            {
                throw new ArgumentNullException("statistics");
            }

            // StatisticsLogEnabled defaults to false, so by default this method logs nothing.
            if (!GlobalSettings.Instance.StatisticsLogEnabled)
            {
                return;
            }

            // Values bind to placeholders by position, not by name, so TotalRequestBytes fills
            // {TotalBytes}. A Progress of 5.5 renders as "05.50" and a rate of 12.345 as "12.35".
            // The colons in the TimeSpan format must be escaped. hh is only the hours component,
            // so 1 day 2 h 3 min 4 s renders as "02:03:04".
            log.LogTransferInformation(
                request,
                "Progress: {Progress:00.00}%, Files: {TotalTransferredFiles}/{TotalRequestFiles}, Bytes: {TotalTransferredBytes}/{TotalBytes}, Rate: {TransferRateMbps:0.00} Mbps, Remaining: {RemainingTime:hh\\:mm\\:ss}",
                statistics.Progress,
                statistics.TotalTransferredFiles,
                statistics.TotalRequestFiles,
                statistics.TotalTransferredBytes,
                statistics.TotalRequestBytes,
                statistics.TransferRateMbps,
                statistics.RemainingTime);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        public static void LogTransferDebug(this ITransferLog log, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            // A null exception makes LogInternal use the overload without an exception.
            LogTransferDebug(log, null, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        public static void LogTransferDebug(this ITransferLog log, Exception exception, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            // The same method group is bound to both delegate parameters, and the delegate types
            // choose the LogDebug overload with an exception for the first and the one without for
            // the second. The other levels follow the same pattern.
            LogInternal(log, exception, request, messageTemplate, log.LogDebug, log.LogDebug, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        public static void LogTransferInformation(this ITransferLog log, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferInformation(log, null, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        public static void LogTransferInformation(this ITransferLog log, Exception exception, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogInternal(log, exception, request, messageTemplate, log.LogInformation, log.LogInformation, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        public static void LogTransferWarning(this ITransferLog log, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferWarning(log, null, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        public static void LogTransferWarning(this ITransferLog log, Exception exception, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogInternal(log, exception, request, messageTemplate, log.LogWarning, log.LogWarning, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        public static void LogTransferError(this ITransferLog log, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogTransferError(log, null, request, messageTemplate, propertyValues);
        }

        /// <summary>
        /// Logs a message using the logging system.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">Message template describing the event.</param>
        /// <param name="propertyValues">Objects positionally formatted into the message template. The rawser object will be serialized in Json.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        public static void LogTransferError(this ITransferLog log, Exception exception, ITransferRequest request, string messageTemplate, params object[] propertyValues)
        {
            LogInternal(log, exception, request, messageTemplate, log.LogError, log.LogError, propertyValues);
        }

        /// <summary>
        /// Logs the transfer statistics.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="statistics">The transfer statistics.</param>
        /// <exception cref="ArgumentNullException">The <paramref name="log"/> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException">The <paramref name="statistics"/> is <see langword="null" />.</exception>
        public static void LogStatistics(this ITransferLog log, ITransferStatistics statistics)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            if (statistics == null)
            {
                throw new ArgumentNullException("statistics");
            }

            // Every entry below starts with this text, so a search for it finds all of a job's
            // summary entries.
            var messageTemplate = "Job complete statistics";

            // Only batched requests get the batch line. Because it goes through
            // LogTransferInformation, each entry also gets the request prefix, which already
            // carries the batch numbers when either one is nonzero.
            if (statistics.Request.TotalBatchCount > 0)
            {
                log.LogTransferInformation(statistics.Request, messageTemplate + " - Batch: {BatchNumber} of TotalBatchCount: {TotalBatchCount}", statistics.Request.BatchNumber, statistics.Request.TotalBatchCount);
            }

            // The error, failed and skipped lines appear only when they apply. The request totals
            // and transferred totals are always written, so one call logs between two and five
            // entries.
            if (statistics.JobError)
            {
                log.LogTransferInformation(statistics.Request, messageTemplate + " - JobErrorCode: {JobErrorCode}, JobErrorMessage: {JobErrorMessage}", statistics.JobErrorCode, statistics.JobErrorMessage);
            }

            if (statistics.TotalFailedFiles > 0)
            {
                log.LogTransferInformation(statistics.Request, messageTemplate + " - TotalFailedFiles: {TotalFailedFiles}", statistics.TotalFailedFiles);
            }

            log.LogTransferInformation(statistics.Request, messageTemplate + " - TotalRequestFiles: {TotalRequestFiles}, TotalRequestBytes: {TotalRequestBytes}", statistics.TotalRequestFiles, statistics.TotalRequestBytes);

            if (statistics.TotalSkippedFiles > 0)
            {
                log.LogTransferInformation(statistics.Request, messageTemplate + " - TotalSkippedFiles: {TotalSkippedFiles}", statistics.TotalSkippedFiles);
            }

            log.LogTransferInformation(statistics.Request, messageTemplate + " - TotalTransferredFiles: {TotalTransferredFiles}, TotalTransferredBytes: {TotalTransferredBytes}", statistics.TotalTransferredFiles, statistics.TotalTransferredBytes);
        }

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="log">The transfer log.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="request">The current transfer request.</param>
        /// <param name="messageTemplate">The message template.</param>
        /// <param name="logActionWithException">The action to log with the given level with an exception.</param>
        /// <param name="logActionWithoutException">The action to log with the given level without an exception.</param>
        /// <param name="propertyValues">The property or field values to format.</param>
        private static void LogInternal(this ITransferLog log, Exception exception, ITransferRequest request, string messageTemplate, Action<Exception, string, object[]> logActionWithException, Action<string, object[]> logActionWithoutException, params object[] propertyValues)
        {
            // Only log is checked. A null request is allowed and produces a prefix with null
            // identifiers, or none at all.
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            // The log call itself runs inside the lock, so a slow sink delays every other thread
            // that logs through these helpers. Monitor locks are re-entrant, so a sink that logs
            // again on the same thread does not deadlock.
            lock (SyncRoot)
            {
                // Read on every call, so switching command-line mode takes effect on the next
                // message, unlike the cached application name.
                var commandLineModeEnabled = GlobalSettings.Instance.CommandLineModeEnabled;

                // A null request counts as batch 0 of 0 and takes the unbatched branch.
                var batchNumber = request == null ? 0 : request.BatchNumber;
                var totalBatchCount = request == null ? 0 : request.TotalBatchCount;

                string prefixTemplate;
                object[] prefixPropertyValues;

                // The batch prefix is used when either number is nonzero. Batch 0 of 3 and batch 2
                // of 0 both get it.
                if (batchNumber == 0
                    && totalBatchCount == 0)
                {
                    if (!commandLineModeEnabled)
                    {
                        // Click Once
                        prefixTemplate = PrefixTemplate;
                        // A request without a JobId logs default(Guid). Only a null request logs
                        // null for the job.
                        prefixPropertyValues = new object[] { ApplicationNameCache, request?.ClientRequestId, request == null ? (Guid?)null : request.JobId.GetValueOrDefault(), request?.Direction };
                    }
                    else
                    {
                        // Command Line
                        prefixTemplate = PrefixNoIdsTemplate;
                        prefixPropertyValues = new object[] { ApplicationNameCache, request?.Direction };
                    }
                }
                else if (!commandLineModeEnabled)
                {
                    // Click Once with batch
                    prefixTemplate = PrefixBatchTemplate;
                    prefixPropertyValues = new object[] { batchNumber, totalBatchCount, ApplicationNameCache, request?.ClientRequestId, request == null ? (Guid?)null : request.JobId.GetValueOrDefault(), request?.Direction };
                }
                else
                {
                    // Command Line, include batch
                    prefixTemplate = PrefixBatchNoIdsTemplate;
                    prefixPropertyValues = new object[] { batchNumber, totalBatchCount, ApplicationNameCache, request?.Direction };
                }

                // Prefix values go first because the prefix template comes first in the combined
                // template. For example, in command-line mode with no batch, the values [name,
                // direction] fill the prefix and the caller's values start at the third
                // placeholder.
                var list = new List<object>(prefixPropertyValues);
                // A params call with no arguments supplies an empty array, but passing an explicit
                // null array makes AddRange throw ArgumentNullException.
                list.AddRange(propertyValues);

                if (exception != null)
                {
                    logActionWithException(exception, prefixTemplate + messageTemplate, list.ToArray());
                }
                else
                {
                    logActionWithoutException(prefixTemplate + messageTemplate, list.ToArray());
                }
            }
        }
    }
}
