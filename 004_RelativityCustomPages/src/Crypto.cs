/*
 * SHA-1 helpers that return the digest as uppercase hex with no separators; ConnectionHelper
 * hashes tokens and session IDs with the string form. GenerateHashForStream returns an empty
 * string instead of throwing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Relativity.CustomPages
{
	internal class Crypto
	{		
		public static string GenerateHashForStream(Stream stream)
		{
			SHA1CryptoServiceProvider sha1CryptoServiceProvider = new SHA1CryptoServiceProvider();
			string hashString;
			try
			{
				byte[] hash = sha1CryptoServiceProvider.ComputeHash(stream);
				stream.Close();
				// BitConverter gives "0A-FF" for bytes 0x0A, 0xFF; removing dashes and uppercasing
				// yields "0AFF", and a full digest is 40 characters.
				hashString = BitConverter.ToString(hash).Replace("-", "").ToUpper(CultureInfo.CurrentUICulture);
            }
			catch (Exception)
			{
				hashString = "";
			}
			return hashString;
		}
				
		public static string GetHashStringFromString(string inputString, Encoding encoder)
		{
			SHA1CryptoServiceProvider sha1CryptoServiceProvider = new SHA1CryptoServiceProvider();
			byte[] bytes = encoder.GetBytes(inputString);
			return BitConverter.ToString(sha1CryptoServiceProvider.ComputeHash(bytes)).Replace("-", "").ToUpper(CultureInfo.CurrentUICulture);
		}
	}
}
