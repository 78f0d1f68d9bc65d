/*
 * Looks up DNS aliases for host names and caches each result under the upper-cased host name, so
 * later calls skip the network. It then uses those aliases to test whether one URI lies under
 * another, even when the two URIs name the same server by different host names.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;

namespace Relativity.Transfer
{
	public class DnsService : IDnsService
	{
		private readonly ConcurrentDictionary<string, List<string>> dnsIpHostEntryLookup =
			new ConcurrentDictionary<string, List<string>>();

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "Suppress DNS lookup related failures.")]
		public IList<string> GetAliases(string hostName)
		{
			if (string.IsNullOrEmpty(hostName))
			{
				throw new ArgumentNullException("hostName");
			}

			var key = hostName.ToUpperInvariant();
			List<string> value;
			try
			{
				if (!dnsIpHostEntryLookup.TryGetValue(key, out value))
				{
					var hostInfo = Dns.GetHostByName(hostName);
					if (hostInfo.Aliases != null && hostInfo.Aliases.Length != 0)
					{
						value = new List<string>(hostInfo.Aliases);
					}
					else
					{
						value = new List<string>();
					}

					dnsIpHostEntryLookup.TryAdd(key, value);
				}
			}
			catch (Exception)
			{
				// A failed lookup is cached as an empty list, so a host that cannot be resolved is
				// not queried again.
				value = new List<string>();
				dnsIpHostEntryLookup.TryAdd(key, value);
			}

			return value;
		}

		public bool IsBaseOf(Uri serverPath, Uri path)
		{
			var serverPaths = CreateUriPaths(serverPath);
			var paths = CreateUriPaths(path);
			foreach (var sPath in serverPaths)
			{
				foreach (var p in paths)
				{
					// Every pairing of a server URI with a path URI is tried, originals included,
					// and the first equal or base match returns true.
					if (sPath.Equals(p) || sPath.IsBaseOf(p))
					{
						return true;
					}
				}
			}

			return false;
		}

		private List<Uri> CreateUriPaths(Uri path)
		{
			var aliases = GetAliases(path.Host);
			var paths = new List<Uri> { path };

			if (aliases.Count > 0)
			{
				var pathComponents = path.GetComponents(UriComponents.Path, UriFormat.Unescaped);
				// Aliases equal to the original host are skipped. Each other alias gets a
				// file-scheme URI carrying the original unescaped path.
				paths.AddRange(aliases
						.Where(alias => string.Compare(alias, path.Host, StringComparison.OrdinalIgnoreCase) != 0)
						.Select(alias => new UriBuilder { Host = alias, Path = pathComponents, Scheme = "file" })
						.Select(builder => builder.Uri));
			}

			return paths;
		}
	}
}
