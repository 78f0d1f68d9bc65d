namespace Relativity.Transfer
{
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Text.RegularExpressions;

	using Relativity.Transfer.Resources;

	/// <summary>
	///     A utility class used to format or get something from Cloud File Share names.
	/// </summary>
	public static class ResourceServerNameFormatter
	{
		/// <summary>
		///     Gets the number from a cloud file share's name.
		/// </summary>
		/// <param name="name">
		///     The name of the cloud file share resource server.
		/// </param>
		/// <returns>
		///     The number from the cloud file share's name.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///     Thrown if the <paramref name="name" /> is a null or empty.
		/// </exception>
		public static int GetCloudFileShareNumber(string name)
		{
			// Empty names are reported with ArgumentNullException, the same as null ones.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			MatchCollection matches = GetCloudRegexMatches(name);

			// Null means no configured pattern produced exactly one match with a capture group.
			if (matches == null)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, CoreStrings.FileShareNumberNotFoundExceptionMessage, name));
			}

			try
			{
				string shareNumberText = matches[0].Groups[1].Value;
				// An empty first capture group yields share number 1. Non-numeric or out-of-range
				// digits end in the ArgumentException below, with the cause as inner exception.
				return string.IsNullOrEmpty(shareNumberText) ? 1 : Convert.ToInt32(shareNumberText);
			}
			catch (Exception ex)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, CoreStrings.FileShareNumberNotFoundExceptionMessage, name), ex);
			}
		}

		/// <summary>
		///     Gets the tenant id from a cloud file share's name.
		/// </summary>
		/// <param name="name">
		///     The name of the cloud file share resource server.
		/// </param>
		/// <returns>
		///     The tenant id from the cloud file share's name.
		/// </returns>
		/// <exception cref="ArgumentNullException">
		///     Thrown if the <paramref name="name" /> is a null or empty.
		/// </exception>
		public static string GetCloudTenantId(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			MatchCollection matches = GetCloudRegexMatches(name);

			if (matches == null)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, CoreStrings.TenantIdNotFoundExceptionMessage, name));
			}

			try
			{
				// The tenant id is the second capture group, returned as text without further
				// checks.
				return matches[0].Groups[2].Value;
			}
			catch (Exception ex)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, CoreStrings.TenantIdNotFoundExceptionMessage, name), ex);
			}
		}

		private static MatchCollection GetCloudRegexMatches(string name)
		{
			// Patterns are tried in configured order and the first qualifying one wins.
			// Groups.Count includes the whole match, so 2 or more means at least one capture
			// group.
			return GlobalSettings.Instance.CloudFileShareRegexPatterns
				.Select(pattern => Regex.Matches(name, pattern, RegexOptions.IgnoreCase))
				.FirstOrDefault(matches => matches.Count == 1 && matches[0].Groups.Count >= 2);
		}
	}
}
