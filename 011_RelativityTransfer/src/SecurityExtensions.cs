using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Relativity.Transfer
{
    using System.Security.Cryptography;
    using System.Text;

    [DebuggerStepThrough]
    internal static class SecurityExtensions
	{
		private const int DefaultBlockSize = 16;

		/// <summary>
		/// This is extesion method that uses memory encription Windows methods to encript
		/// a string. It appends '\0' characters if the data size doesn't match the block size
		/// (memory is encodec based on block sizes).
		/// 
		/// Build a padded data array of bytes so the data size is a multiple of block size.
		/// Make the data secure in memory using the data protection API's .Protect method
		/// </summary>
		/// <param name="value">The value to encode</param>
		/// <returns>A byte array that represents an encrypted string</returns>
		public static IEnumerable<byte> ProtectData(this string value)
		{
			// Length must be a multiple of 16 bytes for ProtectedMemory, so padding comes first.
			var data = CreatePaddedBytes(value, DefaultBlockSize).ToArray();
			// Encrypts the array in place; the returned bytes are the only copy.
			Transform(data, true);

			return data;
		}

		/// <summary>
		/// This is extesion method that uses memory decription Windows methods to decript
		/// a data array to a string. It remove '\0' characters that were appended when the
		/// data was encoded.
		/// 
		/// Create another copy, and then decrypt the other copy of the memory
		/// </summary>
		/// <param name="value">The data to decode</param>
		/// <returns>A string version of the decodec data that has been trimmed of padded characters</returns>
		public static string UnprotectData(this IEnumerable<byte> value)
		{
			if (value == null)
			{
				return string.Empty;
			}

			// Decrypts a copy so the caller's protected bytes stay encrypted.
			var protectedData = value.ToArray();
			var data = new byte[protectedData.Length];
			Array.Copy(protectedData, data, protectedData.Length);
			Transform(data, false);

			// ASCII round trip means non-ASCII characters come back as '?'.
			return RemovePadding(Encoding.ASCII.GetString(data));
		}

		// ProtectedMemory exists on Windows only; elsewhere (Mono on Linux) the blocks are encrypted with a key this process holds.
		private static readonly byte[] ProcessKey = Aes.Create().Key;

		private static void Transform(byte[] data, bool protect)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				if (protect)
				{
					ProtectedMemory.Protect(data, GlobalSettings.Instance.MemoryProtectionScope);
				}
				else
				{
					ProtectedMemory.Unprotect(data, GlobalSettings.Instance.MemoryProtectionScope);
				}

				return;
			}

			using (Aes aes = Aes.Create())
			{
				aes.Padding = PaddingMode.None;
				using (ICryptoTransform transform = protect ? aes.CreateEncryptor(ProcessKey, new byte[16]) : aes.CreateDecryptor(ProcessKey, new byte[16]))
				{
					transform.TransformFinalBlock(data, 0, data.Length).CopyTo(data, 0);
				}
			}
		}

		/// <summary>
		/// Create a padded byte array for memory protection API's
		/// Convert the string to an array of bytes: [A, B, C, ...]
		/// </summary>
		/// <param name="value">Byte data to be encrypted</param>
		/// <param name="blockSize">The encription's block size</param>
		/// <returns>Byte array</returns>
		private static IEnumerable<byte> CreatePaddedBytes(string value, int blockSize)
		{
			if (string.IsNullOrEmpty(value))
			{
				// A null or empty value becomes one all-zero block.
				return new byte[blockSize];
			}

			// Always adds at least one zero byte: 5 chars give 16 bytes, 16 chars give 32, so a
			// terminator is guaranteed.
			var paddedByteString = new byte[((value.Length / blockSize) + 1) * blockSize];
			Encoding.ASCII.GetBytes(value).CopyTo(paddedByteString, 0);

			return paddedByteString.ToList();
		}

		/// <summary>
		/// Remove the padding byte from the string
		/// </summary>
		/// <param name="value">Value to trim</param>
		/// <returns>A trimmed string</returns>
		private static string RemovePadding(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			// Relies on the zero byte CreatePaddedBytes always appends; without one, IndexOf
			// returns -1 and Remove throws.
			var index = value.IndexOf('\0');
			return value.Remove(index);
		}
	}
}
