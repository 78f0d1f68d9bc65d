/*
 * Cuts a string to length characters, ending in "...". For example, "abcdefgh" with length 6 gives
 * "abc...".
 */
namespace Relativity.Transfer
{
	public static class StringExtensions
	{
		public static string Truncate(this string phrase, int length)
		{
			if (string.IsNullOrEmpty(phrase)
				|| phrase.Length < length
				|| length - 3 < 0)
			{
				return phrase;
			}

			return phrase.Substring(0, length - 3) + "...";
		}
	}
}
