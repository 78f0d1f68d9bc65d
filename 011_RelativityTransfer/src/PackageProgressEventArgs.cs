using System;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents the progress of packaging.
	/// </summary>
	public class PackageProgressEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PackageProgressEventArgs"/> class.
		/// </summary>
		/// <param name="request">The request package.</param>
		/// <param name="packagedSourceFiles">The number of source files already packaged.</param>
		/// <param name="sourceFiles">The number of total source files.</param>
		/// <exception cref="ArgumentNullException">The argument request is null.</exception>
		public PackageProgressEventArgs(ITransferRequest request, long packagedSourceFiles, long sourceFiles)
		{
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}

			this.Request = request;
			this.PackagedSourceFiles = packagedSourceFiles;
			this.SourceFiles = sourceFiles;
		}

		/// <summary>
		/// Gets the number of the packaged files.
		/// </summary>
		public long PackagedSourceFiles { get; }

		/// <summary>
		/// Gets the request.
		/// </summary>
		public ITransferRequest Request { get; }

		/// <summary>
		/// Gets the total number of the source files.
		/// </summary>
		public long SourceFiles { get; }

		/// <summary>
		/// Gets the progress in percents.
		/// </summary>
		public double Progress
		{
			get
			{
				// With no source files, 0 is returned instead of the NaN that 0.0 / 0 would give.
				if (this.SourceFiles == 0)
				{
					return 0;
				}

				// The cast comes before the division so it is not integer division. For example, 3
				// of 8 files gives 37.5. The result is not clamped, so more packaged files than
				// source files gives more than 100.
				return (double)this.PackagedSourceFiles / this.SourceFiles * 100d;
			}
		}
	}
}
