using System;

namespace Relativity.Transfer
{
    /// <summary>
    /// The i object cache repository.
    /// </summary>
    internal interface IObjectCacheRepository : IDisposable
    {
        /// <summary>
        /// Gets the number of entries.
        /// </summary>
        long Count { get; }

        /// <summary>
        /// Gets or sets the expiration period of the objects in the repository.
        /// </summary>
        TimeSpan Expiration { get; set; }

        /// <summary>
        /// Clears the database file of all entries.
        /// </summary>
        void Clear();

        /// <summary>
        /// The contains.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        bool Contains(string key);

        /// <summary>
        /// The delete.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        void Delete(string key);

        /// <summary>
        /// Select a single object by its key.
        /// </summary>
        /// <remarks>This will return <c>null</c> if no record is found.</remarks>
        /// <param name="key">
        /// The key of the object.
        /// </param>
        /// <typeparam name="TEntity">
        /// The type of entity to convert the object found to a friendlier type.
        /// </typeparam>
        /// <returns>
        /// The cached object found or <c>null</c> if nothing is found.
        /// </returns>
        TEntity SelectByKey<TEntity>(string key);

        /// <summary>
        /// Insert or replace the existing entry in the cache repository.
        /// </summary>
        /// <param name="key">The key that uniquely identifies the value.</param>
        /// <param name="value">The value or data to cache.</param>
        void Upsert(string key, object value);

        /// <summary>
        /// Insert or replace the existing entry in the cache repository.
        /// </summary>
        /// <param name="key">The key that uniquely identifies the value.</param>
        /// <param name="value">The value or data to cache.</param>
        /// <param name="expiration">The length of the time for the data to stay cached.</param>
        void Upsert(string key, object value, TimeSpan expiration);
    }
}
