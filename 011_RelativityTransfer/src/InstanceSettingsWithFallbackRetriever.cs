/*
 * Asks each registered retriever in registration order and returns the first non-null answer, so
 * later retrievers serve as fallbacks for earlier ones. A retriever that throws is logged as a
 * warning and skipped instead of failing the call. If each one throws or returns null, or none is
 * registered, the result is null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
    /// <summary>
    /// Methods used to retrieve a collection of <see cref="InstanceSetting"/> with a fallback mechanism.
    /// </summary>
    internal class InstanceSettingsWithFallbackRetriever : IInstanceSettingRetriever
    {
        private readonly IList<IInstanceSettingRetriever> retrievers;
        private readonly ITransferLog log;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstanceSettingsWithFallbackRetriever" /> class.
        /// </summary>
        /// <param name="transferLog">The transfer log.</param>
        public InstanceSettingsWithFallbackRetriever(ITransferLog transferLog)
        {
            this.log = transferLog;
            // Insertion order is the order of precedence used by both get methods.
            this.retrievers = new List<IInstanceSettingRetriever>();
        }

        /// <summary>
        /// Registers an implementation that can retrieve instance settings.
        /// </summary>
        /// <param name="retriever">The retriver to execute.</param>
        public void Register(IInstanceSettingRetriever retriever)
        {
            // Nothing is checked here: a duplicate is asked twice, and a null entry throws inside
            // the try block, which is logged and skipped like any other failure.
            this.retrievers.Add(retriever);
        }

        /// <inheritdoc />
        public async Task<IEnumerable<InstanceSetting>> GetAllAsync(CancellationToken token)
        {
            foreach (IInstanceSettingRetriever retriever in this.retrievers)
            {
                try
                {
                    IEnumerable<InstanceSetting> result = await retriever.GetAllAsync(token).ConfigureAwait(false);
                    // An empty but non-null collection counts as an answer and ends the search.
                    if (result != null)
                    {
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    // Catching Exception also catches cancellation, so a cancelled token moves on
                    // to the next retriever rather than ending the loop.
                    this.log.LogWarning(ex, "There was and error during fetching of the instance settings.");
                }
            }

            return null;
        }

        /// <inheritdoc />
        public async Task<InstanceSetting> GetSingleAsync(string section, string name, CancellationToken token)
        {
            foreach (IInstanceSettingRetriever retriever in this.retrievers)
            {
                try
                {
                    InstanceSetting result = await retriever.GetSingleAsync(section, name, token).ConfigureAwait(false);
                    if (result != null)
                    {
                        return result;
                    }
                }
                catch (Exception ex)
                {
                    this.log.LogWarning(ex, $"There was and error during fetching of the instance setting: {section} {name}.");
                }
            }

            // Null means no retriever produced the setting, either through null results or
            // failures.
            return null;
        }
    }
}
