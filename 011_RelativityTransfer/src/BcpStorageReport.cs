/*
 * Holds a drive's name with its total, available and used byte counts, which start empty or zero
 * until set.
 */
using System.Diagnostics.CodeAnalysis;

namespace Relativity.Transfer
{
	public class BcpStorageReport
	{
		/// <summary>
		/// Internal, so only code in this assembly can construct a report.
		/// </summary>
		internal BcpStorageReport()
		{
			DriveName = string.Empty;
			TotalAvailableBytes = 0;
			TotalBytes = 0;
			TotalUsedBytes = 0;
		}

		public string DriveName { get; set; }

		public long TotalAvailableBytes { get; set; }

		public long TotalBytes { get; set; }

		public long TotalUsedBytes { get; set; }
	}
}
