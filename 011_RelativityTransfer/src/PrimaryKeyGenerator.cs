using System;
using System.Security.Cryptography;
using System.Text;
using global::Relativity.Transfer.Resources;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents an object that generates a primary key based on a file and/or directory path.
	/// </summary>
	internal class PrimaryKeyGenerator : ITransferPathKeyGenerator
	{
		#region Fields

		/// <summary>
		/// Represents an object used for synchronizing access to a key generation implementation.
		/// </summary>
		private static readonly object SyncRoot = new object();

		#endregion //Fields

		#region Methods

		/// <summary>
		/// Creates a new primary key from the source path information.
		/// </summary>
		/// <param name="path">
		/// The source path information within a transfer job that has not been committed to a database.
		/// </param>
		/// <returns>
		/// A new primary key value.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="path"/> is <see langword="null"/> or its <see cref="TransferPath.SourcePath"/> is <see langword="null"/> or empty.
		/// </exception>
		public static long CreateKey(TransferPath path)
		{
			// This is checked here because reading SourcePath from a null path would otherwise
			// throw a NullReferenceException instead of an argument error.
			if (path == null)
			{
				throw new ArgumentNullException(nameof(path));
			}

			return CreateKey(path.SourcePath);
		}

		/// <summary>
		/// Returns a key value from the specified <paramref name="path"/>.
		/// </summary>
		/// <param name="path">
		/// The path the key will be created from.
		/// </param>
		/// <returns>
		/// The <paramref name="path"/> hashed to a 64-bit integer.
		/// </returns>
		/// <remarks>
		/// The 64-bit integer represents the primary key.
		/// </remarks>
		public static long CreateKey(string path)
		{
			// An empty path is rejected with ArgumentNullException rather than ArgumentException,
			// which matches the documented contract.
			if (string.IsNullOrEmpty(path))
			{
				throw new ArgumentNullException(nameof(path), CoreStrings.SourcePathArgumentExceptionMessage);
			}

			// A new SHA256 instance is created and disposed on every call, and the lock makes key
			// generation run one call at a time across all instances.
			lock (SyncRoot)
			{
				using (var provider = SHA256.Create())
				{
					// The path is upper-cased first, so "c:\a.txt" and "C:\A.TXT" give the same
					// key. Only the first 8 bytes of the 32-byte hash are used, so two different
					// paths can collide.
					return BitConverter.ToInt64(provider.ComputeHash(Encoding.UTF8.GetBytes(path.ToUpperInvariant())), 0);
				}
			}
		}

		/// <summary>
		/// Returns a key value from the specified <paramref name="path"/>.
		/// </summary>
		/// <param name="path">
		/// The path the key will be created from.
		/// </param>
		/// <returns>
		/// The <paramref name="path"/> hashed to a 64-bit integer.
		/// </returns>
		/// <remarks>
		/// The 64-bit integer represents the primary key.
		/// </remarks>
		public long GetKey(string path) => CreateKey(path);

		/// <summary>
		/// Returns a key value from the specified <paramref name="path"/>.
		/// </summary>
		/// <param name="path">
		/// The path the key will be created from.
		/// </param>
		/// <returns>
		/// The <paramref name="path"/> hashed to a 64-bit integer.
		/// </returns>
		/// <remarks>
		/// The 64-bit integer represents the primary key.
		/// </remarks>
		public long GetKey(TransferPath path) => CreateKey(path);

		#endregion //Methods
	}
}
