#pragma warning disable 0419, 1574
namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Represents information about the packaging process.
	/// </summary>
	/// <seealso cref="System.EventArgs" />
	public class PackagingFileMetadataEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PackagingFileMetadataEventArgs"/> class.
		/// </summary>
		/// <param name="request">The <see cref="ITransferRequest"/> currently packaging.</param>
		/// <param name="sourceFileMetadata">The source <see cref="PackageFileMetadata"/> being packaged.</param>
		/// <param name="targetPackageFile">The target package file.</param>
		public PackagingFileMetadataEventArgs(ITransferRequest request, PackageFileMetadata sourceFileMetadata, string targetPackageFile)
		{
			// All three arguments are required, so handlers can read every property without null
			// checks.
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			if (sourceFileMetadata == null)
			{
				throw new ArgumentNullException("sourceFileMetadata");
			}

			// Whitespace-only names are also rejected here, while the publisher in PackageContext
			// only rejects null or empty, so a whitespace name passes there and fails here.
			if (string.IsNullOrWhiteSpace(targetPackageFile))
			{
				throw new ArgumentNullException("targetPackageFile");
			}

			this.Request = request;
			this.SourceFileMetadata = sourceFileMetadata;
			this.TargetPackageFile = targetPackageFile;
		}

		/// <summary>
		/// Gets the request responsible for coordinating the file packaging operation.
		/// </summary>
		public ITransferRequest Request { get; }
		
		/// <summary>
		/// Gets the source <see cref="PackageFileMetadata"/> being packaged.
		/// </summary>
		public PackageFileMetadata SourceFileMetadata { get; }

		/// <summary>
		/// Gets the target package file where package represents the source metadata.
		/// </summary>
		public string TargetPackageFile { get; }
	}
}
