namespace Relativity.Transfer.Aspera.Paths
{
	using System;

	using global::Aspera.Transfer;
	using Relativity.Transfer.Paths;
	using Resources;

	/// <inheritdoc />
	internal class AsperaPathStatusResolver : IAsperaPathStatusResolver
	{
		private readonly IPathStatusResolver pathStatusResolver;

		/// <summary>
		///     Initializes a new instance of the <see cref="AsperaPathStatusResolver" /> class.
		/// </summary>
		/// <param name="pathStatusResolver">
		///     The path status resolver.
		/// </param>
		public AsperaPathStatusResolver(IPathStatusResolver pathStatusResolver)
		{
			this.pathStatusResolver = pathStatusResolver;
		}

		/// <inheritdoc cref="IAsperaPathStatusResolver.Resolve" />
		public TransferPathStatus Resolve(FileStats statistics)
		{
			TransferPathStatus status = ResolveBasedOfStatistics(statistics);
			// The engine-specific status is only a first guess; the shared resolver gets the final
			// say and may map it to a different status.
			return pathStatusResolver.Resolve(status);
		}

		private static TransferPathStatus ResolveBasedOfStatistics(FileStats statistics)
		{
			switch (statistics.state)
			{
				case FileState.FILE_STATE_DONE:
					// Files that were transferred to the destination.
					return TransferPathStatus.Successful;

				case FileState.FILE_STATE_SKIPPED:
					// Files that were chosen to be transferred, but were skipped because they were excluded 
					// by hidden file rules or symbolic link settings.
					return TransferPathStatus.Skipped;

				case FileState.FILE_STATE_IGNORED:
					// Files that were excluded from the transfer by a filter or include/exclude rule.
					return TransferPathStatus.Skipped;

				case FileState.FILE_STATE_FAILED:
					// Files that were part of the Aspera session, but were immediately excluded due to an error, 
					// such as a disk read error, socket creation error or similar
					return ResolveBasedOnError(statistics);
			}

			// Any state not listed above counts as a completed transfer, including states this
			// switch does not name.
			return TransferPathStatus.Successful;
		}

		private static TransferPathStatus ResolveBasedOnError(FileStats statistics)
		{
			switch (statistics.errCode)
			{
				case AsperaErrorCodes.NoPermissionsError:
					// A permission code whose description exactly equals the localized
					// not-enough-space text is treated as fatal, not as a permissions error. The
					// comparison is ordinal and culture-bound, and a null description throws here.
					if (statistics.errDescription.Equals(AsperaStrings.ThereIsNotEnoughtSpaceError))
					{
						return TransferPathStatus.Fatal;
					}

					return TransferPathStatus.PermissionsError;

				case AsperaErrorCodes.NoSuchFileError:
					return TransferPathStatus.FileNotFound;
				// License, authentication and path-format failures map to fatal (never retried) rather
				// than the generic failed status.
				case AsperaErrorCodes.LicenseDuplicateError:
				case AsperaErrorCodes.AuthenticationError:
				case AsperaErrorCodes.LicenseNotFoundError:
				case AsperaErrorCodes.LicenseExpiredError:
				case AsperaErrorCodes.LicenseIllegalError:
				case AsperaErrorCodes.FilePathTooLongError:
				case AsperaErrorCodes.IllegalCharsInPathError:
					return TransferPathStatus.Fatal;
				case AsperaErrorCodes.UserCancelError:
					return TransferPathStatus.Canceled;

				case AsperaErrorCodes.BadPathError:
					return TransferPathStatus.BadPathError;
			}

			// Every other failure code, including 0, ends up as the generic failed status.
			return TransferPathStatus.Failed;
		}
	}
}
