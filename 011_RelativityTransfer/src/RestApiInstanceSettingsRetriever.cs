/*
 * Reads instance settings by posting a query to the Relativity REST instance-setting manager, with
 * no condition when fetching all settings or with a section-and-name condition for one. Each call
 * builds a new RestClient with the stored timeout and retry count and waits with exponential
 * backoff between retries. A result that reports failure becomes a TransferException. Each
 * returned DTO is mapped onto an InstanceSetting. Nothing is cached here, so every call posts a
 * new query.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Relativity.Transfer.Dto;
using Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
    /// <summary>
    /// Methods used to retrieve a collection of <see cref="InstanceSetting"/> using optimized REST API for query.
    /// </summary>
    internal class RestApiInstanceSettingsRetriever : IInstanceSettingRetriever
    {
        /// <summary>
        /// These four values are passed unchanged into each RestClient and HttpConnectionInfo
        /// created per query.
        /// </summary>
        private readonly double timeoutSeconds;
        private readonly int maxRetryAttempts;
        private readonly RelativityConnectionInfo connectionInfo;
        private readonly ITransferLog transferLog;

        /// <summary>
        /// Initializes a new instance of the <see cref="RestApiInstanceSettingsRetriever" /> class.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="transferLog">The transfer log.</param>
        public RestApiInstanceSettingsRetriever(RelativityConnectionInfo connectionInfo, ITransferLog transferLog)
        : this(connectionInfo, transferLog, ClientConfiguration.DefaultMaxHttpRetryAttempts, ClientConfiguration.DefaultHttpTimeoutSeconds)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RestApiInstanceSettingsRetriever" /> class.
        /// </summary>
        /// <param name="connectionInfo">The connection information.</param>
        /// <param name="transferLog">The transfer log.</param>
        /// <param name="maxRetryAttempts">The maximum number of retry attempts to use.</param>
        /// <param name="timeoutSeconds">The timeout value in seconds (time before timing out).</param>
        public RestApiInstanceSettingsRetriever(RelativityConnectionInfo connectionInfo, ITransferLog transferLog, int maxRetryAttempts, double timeoutSeconds)
        {
            this.maxRetryAttempts = maxRetryAttempts;
            this.timeoutSeconds = timeoutSeconds;
            this.transferLog = transferLog;
            this.connectionInfo = connectionInfo;
        }

        /// <inheritdoc />
        public async Task<IEnumerable<InstanceSetting>> GetAllAsync(CancellationToken token)
        {
            // A null condition is how this type asks for all settings rather than a filtered
            // subset.
            return await this.GetInstanceSettingsAsync(null, token).ConfigureAwait(false);
        }

        /// <inheritdoc />
        public async Task<InstanceSetting> GetSingleAsync(string section, string name, CancellationToken token)
        {
            // Example: section "Relativity.DataTransfer" and name "Rate" give ('Section' IN
            // ['Relativity.DataTransfer'] AND 'Name' IN ['Rate']).
            string condition = string.Format(CultureInfo.InvariantCulture, "('Section' IN ['{0}'] AND 'Name' IN ['{1}'])", section, name);
            var instanceSettings = await this.GetInstanceSettingsAsync(condition, token).ConfigureAwait(false);
            // FirstOrDefault yields null when nothing matches, which the fallback retriever treats
            // as a reason to try the next retriever; when several match, the first is taken.
            return instanceSettings.FirstOrDefault();
        }

        private async Task<IEnumerable<InstanceSetting>> GetInstanceSettingsAsync(string condition, CancellationToken token)
        {
            this.transferLog.LogDebug("Preparing to retrieve the instance settings from the '{Host}' Relativity server.", this.connectionInfo.Host);
            var connectionInfo = new HttpConnectionInfo(this.connectionInfo);
            var client = new RestClient(connectionInfo, this.transferLog, this.timeoutSeconds, this.maxRetryAttempts);

            // The nested initializer sets Condition on the Query object that QueryDto already
            // holds rather than assigning a new one, so QueryDto must create Query itself or this
            // line throws NullReferenceException.
            var queryDto = new QueryDto
            {
                Query =
                {
                    Condition = condition
                }
            };

            string requestBody = SerializationHelper.SerializeToJson(queryDto);
            // The backoff delay is 2 to the power of the retry attempt in seconds: attempt 1 waits
            // 2 s, attempt 2 waits 4 s and attempt 3 waits 8 s.
            QueryResultSetDto<InstanceSettingDto> result = await client.RequestPostAsync<QueryResultSetDto<InstanceSettingDto>>(
                "/relativity.rest/api/Relativity.Services.InstanceSetting.IInstanceSettingModule/Instance%20Setting%20Manager/QueryAsync",
                requestBody,
                retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
                (exception, timespan, context) => this.transferLog.LogError(exception, "Retry - {Timespan} - Failed to retrieve a single instance setting.", timespan),
                (code) => "query instance settings",
                (code) => string.Format(CultureInfo.CurrentCulture, CoreStrings.InstanceSettingHttpPostExceptionMessage, this.connectionInfo.Host),
                token).ConfigureAwait(false);

            // A request can complete while the query itself fails; Success false is turned into a
            // TransferException, which the fallback retriever catches and logs.
            if (!result.Success)
            {
                throw new TransferException(result.CreateExceptionMessage());
            }

            // ToList materializes the mapped results once, so the logged count and the returned
            // collection are the same list.
            var instanceSettings = result.Results.Select(x => CreateInstanceSetting(x.Artifact)).ToList();
            this.transferLog.LogDebug("Successfully retrieved {InstanceSettingsCount} instance settings from the '{Host}' Relativity server.", instanceSettings.Count, this.connectionInfo.Host);
            return instanceSettings;
        }

        /// <summary>
        /// Copies each field one to one with no conversion or defaulting.
        /// </summary>
        private static InstanceSetting CreateInstanceSetting(InstanceSettingDto dto)
        {
            return new InstanceSetting
            {
                ArtifactId = dto.ArtifactId,
                Name = dto.Name,
                Description = dto.Description,
                InitialValue = dto.InitialValue,
                Machine = dto.Machine,
                Section = dto.Section,
                Value = dto.Value
            };
        }
    }
}
