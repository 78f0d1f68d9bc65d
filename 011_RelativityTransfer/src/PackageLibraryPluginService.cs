namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.ComponentModel.Composition.Hosting;
	using System.ComponentModel.Composition.Primitives;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Reflection;

	/// <summary>
	/// Represents the plugin service of a package library.
	/// </summary>
	internal class PackageLibraryPluginService : PluginServiceBase
	{
		private readonly IFileSystemService fileSystemService;

		/// <summary>
		/// Initializes a new instance of the <see cref="PackageLibraryPluginService"/> class.
		/// </summary>
		/// <param name="log">The logger.</param>
		/// <param name="fileSystemService">The file system service.</param>
		public PackageLibraryPluginService(ITransferLog log, IFileSystemService fileSystemService)
			: base(log)
		{
			if (fileSystemService == null)
			{
				throw new ArgumentNullException(nameof(fileSystemService));
			}

			// The list must exist before the first Search, because Search clears it before
			// composition fills it.
			this.PackageLibraries = new List<Lazy<IPackageLibrary, IPackageLibraryMetadata>>();
			this.fileSystemService = fileSystemService;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PackageLibraryPluginService"/> class.
		/// </summary>
		/// <param name="catalog">The catalog.</param>
		/// <param name="log">The logger.</param>
		/// <param name="fileSystemService">The file system service.</param>
		public PackageLibraryPluginService(ComposablePartCatalog catalog, ITransferLog log, IFileSystemService fileSystemService)
			: base(catalog, log)
		{
			if (fileSystemService == null)
			{
				throw new ArgumentNullException(nameof(fileSystemService));
			}

			this.PackageLibraries = new List<Lazy<IPackageLibrary, IPackageLibraryMetadata>>();
			this.fileSystemService = fileSystemService;
		}

		/// <summary>
		/// Gets or sets the package libraries.
		/// </summary>
		[ImportMany(typeof(IPackageLibrary))]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "The MEF framework imports all package libraries to this property.")]
		private IList<Lazy<IPackageLibrary, IPackageLibraryMetadata>> PackageLibraries
		{
			get;
			set;
		}

		/// <summary>
		/// Searches the container for package libraries.
		/// </summary>
		/// <returns>An enumerable collection of package libraries.</returns>
		public IEnumerable<Lazy<IPackageLibrary, IPackageLibraryMetadata>> Search()
		{
			// Without this, a second Search would add the imports to the results of the previous
			// one.
			this.PackageLibraries.Clear(); // NOTE: In case that we reuse this object.
			this.CleanupResources();

			if (this.ComposablePartCatalog == null)
			{
				// Only the assembly that called Search is scanned. The catalog is kept, so later
				// calls reuse it even when they come from another assembly.
				Assembly callingAssembly = Assembly.GetCallingAssembly();
				this.ComposablePartCatalog = new AssemblyCatalog(callingAssembly);
			}

			this.CompositionContainer = new CompositionContainer(this.ComposablePartCatalog);

			// Make export objects, e.g. log or configuration storage available to MEF.
			this.CompositionContainer.ComposeExportedValue("Log", this.Log);
			// Plug-ins that import the contract names "Log" or "FileSystemService" get these
			// instances, so the names must match their imports.
			this.CompositionContainer.ComposeExportedValue("FileSystemService", this.fileSystemService);

			// This fills PackageLibraries through its ImportMany attribute.
			this.CompositionContainer.ComposeParts(this);

			// A copy is returned so the caller's list is not cleared by the next Search.
			return new List<Lazy<IPackageLibrary, IPackageLibraryMetadata>>(this.PackageLibraries);
		}

		/// <summary>
		/// Searches the container for package libraries.
		/// </summary>
		/// <returns>An enumerable collection of package libraries.</returns>
		public IEnumerable<IPackageLibraryMetadata> SearchMetadata()
		{
			// Every call recomposes through Search. ToList runs it right away instead of on
			// enumeration.
			return this.Search().Select(x => x.Metadata).ToList();
		}
	}
}
