namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Represents a package configuration and its current state.
	/// </summary>
	public sealed class PackageContext
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PackageContext"/> class.
		/// </summary>
		/// <param name="configuration">The package configuration containing configuration options.</param>
		public PackageContext(PackageConfiguration configuration) : this(configuration, new Dictionary<string, object>())
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="PackageContext"/> class.
		/// </summary>
		/// <param name="configuration">The package configuration containing configuration options.</param>
		/// <param name="metadata">The metadata <see cref="IDictionary{TKey,TValue}"/> containing custom configuration options.</param>
		public PackageContext(PackageConfiguration configuration, IDictionary<string, object> metadata)
		{
			// Both arguments are required; the single-argument constructor supplies an empty,
			// writable dictionary for metadata.
			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			if (metadata == null)
			{
				throw new ArgumentNullException(nameof(metadata));
			}

			this.Configuration = configuration;
			this.Metadata = metadata;
		}

		/// <summary>
		/// Occurs when a file is being placed into a package. Temporarily modifying the source file <see cref="E:PackagingFileMetadataEventArgs.SourceFileMetadata{TEventArgs}"/> in your
		/// event handler will provide a TLV (Type, Length, Value) package consisting of custom metadata that
		/// will subsequently be available to your <see cref="IServiceAsyncChannel"/> on the server-side.
		/// </summary>
		public event EventHandler<PackagingFileMetadataEventArgs> PackagingFile = (a, b) => {};

		/// <summary>
		/// Occurs when the package percent complete changes.
		/// </summary>
		public event EventHandler<PackageProgressEventArgs> PackageProgress = (a, b) => { };

		/// <summary>
		/// Occurs after package creation.
		/// </summary>
		public event EventHandler<PackageEventArgs> PackageCreated = (a, b) => { };

		/// <summary>
		/// Gets the package configuration containing configuration options.
		/// </summary>
		public PackageConfiguration Configuration { get; }

		/// <summary>
		/// Gets the metadata <see cref="IDictionary{TKey,TValue}"/> containing custom configuration options.
		/// </summary>
		public IDictionary<string, object> Metadata { get; }

		/// <summary>
		/// Publishes the <see cref="PackageCreated"/> event with the specified request and file changes.
		/// </summary>
		/// <param name="request">The transfer request.</param>
		/// <param name="file">The path to the file in the package system.</param>
		/// <exception cref="System.ArgumentNullException">
		/// request
		/// or
		/// file
		/// </exception>
		public void PublishPackageCreated(ITransferRequest request, string file)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			// Only null or empty is rejected, so a whitespace file name still reaches subscribers.
			if (string.IsNullOrEmpty(file))
			{
				throw new ArgumentNullException(nameof(file));
			}

			// Handlers run synchronously on the publishing thread, and an exception from any
			// handler propagates to the caller.
			PackageCreated(this, new PackageEventArgs(request, file));
		}

		/// <summary>
		/// Publishes the <see cref="PackagingFile"/> event with the specified file changes.
		/// </summary>
		/// <param name="request">The transfer request.</param>
		/// <param name="sourceMetadata">Changes to the source file metadata.</param>
		/// <param name="targetPackageFile">The target package file.</param>
		/// <exception cref="System.ArgumentNullException">
		/// request
		/// or
		/// sourceMetadata
		/// or
		/// targetPackageFile
		/// </exception>
		public void PublishPackagingFile(ITransferRequest request, PackageFileMetadata sourceMetadata, string targetPackageFile)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			if (sourceMetadata == null)
			{
				throw new ArgumentNullException(nameof(sourceMetadata));
			}

			// This check matches PackageCreated, but the event args constructor also rejects
			// whitespace, so a whitespace name throws there instead of here.
			if (string.IsNullOrEmpty(targetPackageFile))
			{
				throw new ArgumentNullException(nameof(targetPackageFile));
			}

			// Handlers receive the same metadata instance the caller passed, so any changes they
			// make are visible to the caller once the event returns.
			PackagingFile(this, new PackagingFileMetadataEventArgs(request, sourceMetadata, targetPackageFile));
		}

		/// <summary>
		/// Publishes the <see cref="PackageProgress"/> event with correct totals.
		/// </summary>
		/// <param name="request">The transfer request.</param>
		/// <param name="packagedSourceFiles">The number of packaged files.</param>
		/// <param name="sourceFiles">The number of total files.</param>
		/// <exception cref="System.ArgumentNullException">request</exception>
		public void PublishPackageProgress(ITransferRequest request, long packagedSourceFiles, long sourceFiles)
		{
			// The counts are forwarded without checks here, so any validation of zero or negative
			// totals is left to the event args.
			if (request == null) throw new ArgumentNullException(nameof(request));
			PackageProgress(this, new PackageProgressEventArgs(request, packagedSourceFiles, sourceFiles));
		}
	}
}
