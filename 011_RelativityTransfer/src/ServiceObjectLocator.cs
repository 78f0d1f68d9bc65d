namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	using Relativity.Transfer.Resources;

	/// <summary>
	/// Provides a way to locate services by type.
	/// </summary>
	public static class ServiceObjectLocator
	{
		/// <summary>
		/// A single process-wide dictionary with no locking, so concurrent Register, Clear or
		/// Reload calls are not synchronized.
		/// </summary>
		private static readonly IDictionary<Type, object> Services = CreateDefaultServices();

		/// <summary>
		/// Clears the contents of the list.
		/// </summary>
		public static void Clear() => Services.Clear();

		/// <summary>
		/// Gets a service registered by type.
		/// </summary>
		/// <typeparam name="T">The service type.</typeparam>
		/// <returns>A service by type provided, null otherwise.</returns>
		/// <exception cref="TransferException">If the service by type is not registered, an exception is raised.</exception>
		public static T GetService<T>()
			where T : class
		{
			// An unregistered type makes the indexer throw KeyNotFoundException, which is wrapped
			// in a TransferException naming the type.
			try
			{
				// A registered null value returns null here instead of throwing.
				return Services[typeof(T)] as T;
			}
			catch (Exception ex)
			{
				throw new TransferException(
					string.Format(CultureInfo.CurrentCulture, CoreStrings.ServiceNotRegisteredExceptionMessage, typeof(T)),
					ex,
					true);
			}
		}

		/// <summary>
		/// Registers a service into the <see cref="Services"/> collection.
		/// </summary>
		/// <typeparam name="T">The service type.</typeparam>
		/// <param name="service">The service instance to be registered.</param>
		public static void Register<T>(T service)
		{
			// Registering the same type again replaces the previous instance.
			Services[typeof(T)] = service;
		}

		/// <summary>
		/// Clears all services and registers the defaults again.
		/// </summary>
		public static void Reload()
		{
			// Clear removes custom registrations as well as the defaults; afterwards only the
			// default set remains.
			Clear();
			// A new dictionary is built so each Reload gets fresh default instances.
			var defaults = CreateDefaultServices();
			foreach (var type in defaults.Keys)
			{
				Services[type] = defaults[type];
			}
		}

		/// <summary>
		/// Creates the default services collection.
		/// </summary>
		/// <returns>The default services collection.</returns>
		private static IDictionary<Type, object> CreateDefaultServices()
		{
			// Only IFileSystemService is registered by default; every other type must be
			// registered before GetService is called.
			return new Dictionary<Type, object>
			{
				[typeof(IFileSystemService)] = new FileSystemService()
			};
		}
	}
}
