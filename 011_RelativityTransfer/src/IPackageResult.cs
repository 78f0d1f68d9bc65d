using System;
using System.Collections.Generic;

namespace Relativity.Transfer
{
	/// <summary>
	/// The i package result.
	/// </summary>
	public interface IPackageResult
	{
		/// <summary>
		/// Gets package time taken.
		/// </summary>
		TimeSpan PackageTime { get; }

		/// <summary>
		/// Gets the Number of original files that got packaged.
		/// </summary>
		long PackagedSourceFiles { get; }

		/// <summary>
		/// Gets the package file names.
		/// </summary>
		IList<string> PackageFileNames { get; }
	}
}
