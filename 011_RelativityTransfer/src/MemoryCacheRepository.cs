namespace Relativity.Transfer
{
	using System;
	using System.Linq;
	using System.Runtime.Caching;

	/// <summary>
	/// Keeps cached objects in an <see cref="ObjectCache"/>, each entry expiring a set time after it was stored.
	/// </summary>
	internal class MemoryCacheRepository : IObjectCacheRepository
	{
		private readonly ObjectCache cache;

		public MemoryCacheRepository(ObjectCache cache)
		{
			this.cache = cache ?? throw new ArgumentNullException(nameof(cache));
			this.Expiration = GlobalSettings.Instance.CacheExpiration;
		}

		public long Count => this.cache.GetCount();

		public TimeSpan Expiration { get; set; }

		public void Clear()
		{
			foreach (string key in this.cache.Select(x => x.Key).ToList())
			{
				this.cache.Remove(key);
			}
		}

		public bool Contains(string key) => this.cache.Contains(key);

		public void Delete(string key) => this.cache.Remove(key);

		public TEntity SelectByKey<TEntity>(string key) => this.cache.Get(key) is TEntity entity ? entity : default(TEntity);

		public void Upsert(string key, object value) => this.Upsert(key, value, this.Expiration);

		public void Upsert(string key, object value, TimeSpan expiration) =>
			this.cache.Set(key, value, DateTimeOffset.Now.Add(expiration));

		public void Dispose()
		{
			// The cache is shared and outlives the repository.
		}
	}
}
