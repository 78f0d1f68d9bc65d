namespace Relativity.Transfer
{
	using System;
	using System.ComponentModel.Composition.Hosting;
	using System.ComponentModel.Composition.Primitives;

	/// <summary>
	/// The base of the services that find plug-ins through MEF composition.
	/// </summary>
	internal abstract class PluginServiceBase : IDisposable
	{
		protected PluginServiceBase(ITransferLog log)
			: this(null, log)
		{
		}

		protected PluginServiceBase(ComposablePartCatalog catalog, ITransferLog log)
		{
			this.Log = log ?? throw new ArgumentNullException(nameof(log));
			this.ComposablePartCatalog = catalog;
		}

		protected ComposablePartCatalog ComposablePartCatalog { get; set; }

		protected CompositionContainer CompositionContainer { get; set; }

		protected ITransferLog Log { get; }

		public void Dispose()
		{
			this.CleanupResources();
		}

		/// <summary>
		/// Disposes the container of the last composition.
		/// </summary>
		protected void CleanupResources()
		{
			this.CompositionContainer?.Dispose();
			this.CompositionContainer = null;
		}
	}
}
