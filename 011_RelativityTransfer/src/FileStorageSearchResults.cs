using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using global::Relativity.Transfer.Resources;
using global::System.Runtime.CompilerServices;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents an object that defines a resource server from a query operation.
	/// </summary>
	public sealed class FileStorageSearchResults
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FileStorageSearchResults"/> class.
		/// </summary>
		/// <param name="connectionInfo">
		/// Information about the connection to the Relativity instance.
		/// </param>
		/// <param name="cloudInstance">
		/// Whether the Relativity is hosted in the cloud.
		/// This indicates whether the data object is for a client (tenant) or a parent (instance).
		/// </param>
		/// <param name="fileShares">
		/// A collection of file shares from the <paramref name="connectionInfo"/> server.
		/// </param>
		/// <param name="invalidFileShares">
		/// A collection of invalid file shares from the <paramref name="connectionInfo"/> server.
		/// </param>
		/// <param name="bulkLoadFileShares">
		/// A collection of file shares from the <paramref name="connectionInfo"/> server.
		/// </param>
		/// <param name="invalidBulkLoadFileShares">
		/// A collection of invalid file shares from the <paramref name="connectionInfo"/> server.
		/// </param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="connectionInfo"/> is <see langword="null"/> or <paramref name="fileShares"/> is <see langword="null"/> or <paramref name="invalidFileShares"/> is <see langword="null"/> or
		/// <paramref name="bulkLoadFileShares"/> is <see langword="null"/> or <paramref name="invalidBulkLoadFileShares"/> is <see langword="null"/>.
		/// </exception>
		internal FileStorageSearchResults(RelativityConnectionInfo connectionInfo, bool cloudInstance, IEnumerable<RelativityFileShare> fileShares, IEnumerable<RelativityFileShare> invalidFileShares, IEnumerable<RelativityBulkLoadFileShare> bulkLoadFileShares, IEnumerable<RelativityBulkLoadFileShare> invalidBulkLoadFileShares)
		{
			if (connectionInfo == null)
			{
				throw new ArgumentNullException(nameof(connectionInfo));
			}

			if (fileShares == null)
			{
				throw new ArgumentNullException(nameof(fileShares));
			}

			if (invalidFileShares == null)
			{
				throw new ArgumentNullException(nameof(invalidFileShares));
			}

			if (bulkLoadFileShares == null)
			{
				throw new ArgumentNullException(nameof(bulkLoadFileShares));
			}

			if (invalidBulkLoadFileShares == null)
			{
				throw new ArgumentNullException(nameof(invalidBulkLoadFileShares));
			}

			// Each input sequence is copied into a new list, so later changes to the caller's
			// collections do not show up in these results.
			BulkLoadFileShares = new List<RelativityBulkLoadFileShare>(bulkLoadFileShares);
			ConnectionInfo = connectionInfo;
			CloudInstance = cloudInstance;
			FileShares = new List<RelativityFileShare>(fileShares);
			InvalidFileShares = new List<RelativityFileShare>(invalidFileShares);
			InvalidBulkLoadFileShare = new List<RelativityBulkLoadFileShare>(invalidBulkLoadFileShares);
		}

		#endregion //Constructors

		#region Properties

		/// <summary>
		/// Gets the collection of valid bulk load file shares defined by the Relativity instance.
		/// </summary>
		/// <value>
		/// A collection of valid bulk load file shares defined by the Relativity instance.
		/// </value>
		public IReadOnlyCollection<RelativityBulkLoadFileShare> BulkLoadFileShares { get; internal set; }

		/// <summary>
		/// Gets a value indicating whether the authentication target is hosted in the cloud.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the target is hosted in the cloud; otherwise, <see langword="false"/>.
		/// </value>
		public bool CloudInstance { get; }

		/// <summary>
		/// Gets the connection information used to access the Relativity server API.
		/// </summary>
		/// <value>
		/// The connection information used to access the Relativity server API.
		/// </value>
		public RelativityConnectionInfo ConnectionInfo { get; }

		/// <summary>
		/// Gets the collection of invalid file shares defined by the Relativity instance.
		/// </summary>
		/// <value>
		/// A collection of invalid file shares defined by the Relativity instance.
		/// </value>
		public IReadOnlyCollection<RelativityFileShare> InvalidFileShares { get; internal set; }

		/// <summary>
		/// Gets the collection of invalid bulk load file shares defined by the Relativity instance.
		/// </summary>
		/// <value>
		/// A collection of invalid bulk load file shares defined by the Relativity instance.
		/// </value>
		public IReadOnlyCollection<RelativityBulkLoadFileShare> InvalidBulkLoadFileShare { get; internal set; }

		/// <summary>
		/// Gets the collection of valid file shares defined by the Relativity instance.
		/// </summary>
		/// <value>
		/// A collection of valid file shares defined by the Relativity instance.
		/// </value>
		public IReadOnlyCollection<RelativityFileShare> FileShares { get; internal set; }

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Returns a Relativity Bulk Load file share from the collection.
		/// </summary>
		/// <param name="credential">
		/// The Aspera credential information to locate.
		/// </param>
		/// <returns>
		/// The Relativity Bulk Load file share; otherwise, <see langword="null"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="credential"/> is <see langword="null"/>.
		/// </exception>
		public RelativityBulkLoadFileShare GetRelativityBulkLoadFileShare(AsperaCredential credential)
		{
			if (credential == null)
			{
				throw new ArgumentNullException(nameof(credential));
			}

			if (BulkLoadFileShares.Count == 0)
			{
				return null;
			}

			// Sorting by Number makes the lowest-numbered share win when several match the same
			// credential.
			var fileShares = BulkLoadFileShares.OrderBy(x => x.Number).ToList();
			// The && binds tighter than ||, so a share matches if either its transfer credential
			// or its node credential equals the given one; a null credential on a share is
			// skipped.
			return fileShares.FirstOrDefault(fileShare => fileShare.TransferCredential != null && credential.Equals(fileShare.TransferCredential) || fileShare.NodeCredential != null && credential.Equals(fileShare.NodeCredential));
		}

		/// <summary>
		/// Returns a Relativity Bulk Load file share from the collection.
		/// </summary>
		/// <param name="value">
		/// The Relativity file share name or path.
		/// </param>
		/// <returns>
		/// The Relativity Bulk Load file share; otherwise, <see langword="null"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="value"/> is <c>null</c> or empty.
		/// </exception>
		public RelativityBulkLoadFileShare GetRelativityBulkLoadFileShare(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (BulkLoadFileShares.Count == 0)
			{
				return null;
			}

			// The lowest Number wins. A share matches if the value is a path under its base, or if
			// its name is equal ignoring case.
			return BulkLoadFileShares.OrderBy(x => x.Number).ToList().FirstOrDefault(item => item.IsBaseOf(value) || string.Compare(item.Name, value, StringComparison.OrdinalIgnoreCase) == 0);
		}

		/// <summary>
		/// Returns a Relativity Bulk Load file share from the collection.
		/// </summary>
		/// <param name="value">
		/// The Relativity Bulk Load file share artifact identifier or number.
		/// </param>
		/// <returns>
		/// The Relativity Bulk Load file share; otherwise, <see langword="null"/>.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="value"/> is less than one.
		/// </exception>
		public RelativityBulkLoadFileShare GetRelativityBulkLoadFileShare(int value)
		{
			if (value < 1)
			{
				throw new ArgumentOutOfRangeException(nameof(value), CoreStrings.RelativityFileShareValueOutOfRangeExceptionMessage);
			}

			// Artifact ids and numbers are searched together without sorting, so if one share's
			// number equals another share's artifact id, the one that comes first in the
			// collection wins.
			return BulkLoadFileShares.Count == 0 ? null : BulkLoadFileShares.FirstOrDefault(fileShare => fileShare.ArtifactId == value || fileShare.Number == value);
		}

		/// <summary>
		/// Returns a file share from the collection.
		/// </summary>
		/// <param name="credential">
		/// The Aspera credential information to locate.
		/// </param>
		/// <returns>
		/// The file share from the collection; otherwise, <see langword="null"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="credential"/> is <see langword="null"/>.
		/// </exception>
		public RelativityFileShare GetRelativityFileShare(AsperaCredential credential)
		{
			if (credential == null)
			{
				throw new ArgumentNullException(nameof(credential));
			}

			if (FileShares.Count == 0)
			{
				return null;
			}

			var fileShares = FileShares.OrderBy(x => x.Number).ToList();
			// The matching rules are the same as for bulk load shares: lowest Number first, and
			// either the transfer or the node credential can match.
			return fileShares.FirstOrDefault(fileShare => fileShare.TransferCredential != null && credential.Equals(fileShare.TransferCredential) || fileShare.NodeCredential != null && credential.Equals(fileShare.NodeCredential));
		}

		/// <summary>
		/// Returns a file share from the collection.
		/// </summary>
		/// <param name="value">
		/// The Relativity file share artifact identifier or number.
		/// </param>
		/// <returns>
		/// The file share from the collection; otherwise, <see langword="null"/>.
		/// </returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="value"/> is less than one.
		/// </exception>
		public RelativityFileShare GetRelativityFileShare(int value)
		{
			if (value < 1)
			{
				throw new ArgumentOutOfRangeException(nameof(value), CoreStrings.RelativityFileShareValueOutOfRangeExceptionMessage);
			}

			// One value is checked against both ArtifactId and Number, so the first share in
			// collection order wins when the two overlap.
			return FileShares.Count == 0 ? null : FileShares.FirstOrDefault(fileShare => fileShare.ArtifactId == value || fileShare.Number == value);
		}

		/// <summary>
		/// Returns a file share from the collection.
		/// </summary>
		/// <param name="value">
		/// The Relativity file share name or path.
		/// </param>
		/// <returns>
		/// The file share from the collection; otherwise, <see langword="null"/>.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="value"/> is <see langword="null"/> or empty.
		/// </exception>
		public RelativityFileShare GetRelativityFileShare(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				throw new ArgumentNullException(nameof(value));
			}

			if (FileShares.Count == 0)
			{
				return null;
			}

			var fileShares = FileShares.OrderBy(x => x.Number).ToList();
			// This checks a path prefix or a case-insensitive name, and the lowest-numbered share
			// wins.
			return fileShares.FirstOrDefault(fileShare => fileShare.IsBaseOf(value) || string.Compare(fileShare.Name, value, StringComparison.OrdinalIgnoreCase) == 0);
		}

		#endregion //Methods
	}
}
