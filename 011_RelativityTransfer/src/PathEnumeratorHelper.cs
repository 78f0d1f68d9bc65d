namespace Relativity.Transfer
{
	/// <summary>
	/// Helpers for path enumeration results.
	/// </summary>
	internal static class PathEnumeratorHelper
	{
		/// <summary>
		/// The number of paths found per second, or 0 when no time has elapsed.
		/// </summary>
		public static double CalculateSearchRateFps(long count, double seconds) => seconds > 0 ? count / seconds : 0;
	}
}
