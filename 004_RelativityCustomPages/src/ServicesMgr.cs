using System;
using System.Linq;
using Relativity.API;

namespace Relativity.CustomPages
{
	/// <summary>
	/// The services of a custom page request. A proxy of service T is the public class that implements T in T's own
	/// assembly, made with its (ExecutionIdentity) constructor; the platform's client libraries follow that rule.
	/// </summary>
	public class ServicesMgr : IServicesMgr
	{
		public Uri GetServicesURL()
		{
			return Config.GetServicesURL();
		}

		public Uri GetRESTServiceUrl()
		{
			return Config.GetRESTServiceUrl();
		}

		public T CreateProxy<T>(ExecutionIdentity ident) where T : IDisposable
		{
			Type proxyType = typeof(T).Assembly.GetExportedTypes()
				.FirstOrDefault(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t) && t.GetConstructor(new[] { typeof(ExecutionIdentity) }) != null);
			if (proxyType == null)
			{
				throw new NotSupportedException("No service implements " + typeof(T).FullName);
			}
			return (T)Activator.CreateInstance(proxyType, ident);
		}
	}
}
