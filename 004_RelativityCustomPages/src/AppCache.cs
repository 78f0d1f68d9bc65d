using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Relativity.API;

namespace Relativity.CustomPages
{
	/*
		This class serves to provide an abstraction on top of the App Cache.
		It is intended to be lazily instantiated using a factory, which provides
		a single instance of the AppCache.
	*/
	public class AppCache
	{
		/// <summary>
		/// The whole cache is cleared once 30 seconds pass since the last clear, not per entry. A
		/// location cached 29 seconds after a clear lasts about one second.
		/// </summary>
		private int _cacheTimeoutMilliseconds = 30000;
		private DateTime _lastRefresh = DateTime.Now;
		private IDictionary<int, string> _cacheDictionary;
		private Object _lockObject = new Object();

		private static Lazy<AppCache> _lazySingleton = new Lazy<AppCache>(() =>
		{
			return new AppCache();
		});

		public static AppCache Instance
		{
			get
			{
				return _lazySingleton.Value;
			}
		}

		protected internal IDictionary<int, string> DBCache
		{
			get
            {
                // Created on first use unless a dictionary was passed to the constructor.
                if (_cacheDictionary == null)
                {
                    _cacheDictionary = new Dictionary<int, string>();
                }
                return _cacheDictionary;
            }
		}

		protected internal void SetLastRefreshTime(DateTime lastRefresh)
        {
            _lastRefresh = lastRefresh;
        }

		protected internal void SetCacheTimeout(int cacheTimeout)
        {
            _cacheTimeoutMilliseconds = cacheTimeout;
        }

		private AppCache() { }

		protected internal AppCache(IDictionary<int, string> cacheDictionary)
		{
			_cacheDictionary = cacheDictionary;
		}

		protected internal string AppLocation(int appArtifactID)
		{
			return RetrieveDBLocation(appArtifactID);
		}

		private string RetrieveDBLocation(int appArtifactID)
		{
			string appLocation = null;

			// The database read happens inside the lock, so concurrent lookups for other
			// workspaces wait for it.
			lock (_lockObject)
			{
				// Check if cache has timed out
				if ((DateTime.Now.Subtract(_lastRefresh).TotalMilliseconds > _cacheTimeoutMilliseconds))
				{
					DBCache.Clear();
					_lastRefresh = DateTime.Now;
				}

				// Check if we already have the App Name in cache
				if (!DBCache.ContainsKey(appArtifactID))
				{
					// If not, get it from the database and add it.
					appLocation = RetrieveWorkspaceDataFromDatabase(appArtifactID);
					// Whatever the query returns is cached until the next clear.
					DBCache.Add(appArtifactID, appLocation);
				}
				else
				{
					// Else get it from the cache.
					appLocation = DBCache[appArtifactID];
				}

				return appLocation;
			}
		}

		protected internal virtual string RetrieveWorkspaceDataFromDatabase(int appArtifactID)
		{
			string result = null;
			var rdg = new kCura.Data.RowDataGateway.Context();

			try
			{
				// Build the qurey to run against master DB
				string queryString = "SELECT [ResourceServer].[Name] FROM [Case] with(nolock) JOIN [ResourceServer] with(nolock) ON [Case].[ServerID] = [ResourceServer].[ArtifactID] WHERE [Case].[ArtifactID] = @AppArtifactID";
				SqlParameter appArtifactParameter = new SqlParameter("@AppArtifactID", System.Data.SqlDbType.Int);
				appArtifactParameter.Value = appArtifactID;
				var resultTable = rdg.ExecuteSqlStatementAsDataTable(queryString, new[] { appArtifactParameter });

				// A NULL name arrives as DBNull, not null, so it passes this test and
				// Convert.ToString turns it into an empty string. With no matching row, Rows[0]
				// throws. The exception propagates after the connection is released, and nothing
				// is cached.
				if (resultTable.Rows[0][0] != null)
				{
					result = Convert.ToString(resultTable.Rows[0][0]);
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				rdg.ReleaseConnection();
			}

			return result;
		}
	}
}
