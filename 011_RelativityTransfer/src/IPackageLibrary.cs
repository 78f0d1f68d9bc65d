using System;
using System.Collections.Generic;
using System.Threading;

namespace Relativity.Transfer
{
	/// <summary>
	/// Defines a package library that can be consumed by a transfer client.
	/// </summary>
	public interface IPackageLibrary : IDisposable
	{
		/// <summary>
		/// Raised while packaging as each package file is queued, before PackageFiles returns its
		/// result.
		/// </summary>
		event EventHandler<PackageQueuedEventArgs> QueuePackageFile;

		/// <summary>
		/// Gets the human friendly display name of package library.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// Gets the Id of current instance of plugin.
		/// </summary>
		Guid Id { get; }

		/// <summary>
		/// Defines the kind of package library.
		/// </summary>
		WellKnownPackageLibrary PackageLibrary { get; }

		/// <summary>
		/// Gets the user friendly name of the package blueprint.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Package the files sent in the <paramref name="request"/> for upload.
		/// </summary>
		/// <param name="request">Defines the transfer request from the user.</param>
		/// <param name="context">Supports the events recieved during packaging.</param>
		/// <param name="token">Defines the cancellation token.</param>
		/// <returns>The physical files to upload to Relativity.</returns>
		IPackageResult PackageFiles(ITransferRequest request, PackageContext context, CancellationToken token);

		/// <summary>
		/// Package and return a physical set of files to be uploaded by the host.
		/// </summary>
		/// <param name="request">The source request containing the lists of files to package or virtual paths to download.</param>
		/// <param name="batches">The set of batches to package or download.</param>
		/// <param name="context">The default package context to use for handling events.</param>
		/// <param name="token">The token is used to cancel the packaging process.</param>
		/// <returns>The set of files that need to be transferred.</returns>
		IPackageResult PackageFiles(ITransferRequest request, IEnumerable<SerializedBatch> batches, PackageContext context, CancellationToken token);
	}
}
