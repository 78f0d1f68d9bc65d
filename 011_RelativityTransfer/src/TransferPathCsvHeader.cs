/*
 * Maps the six CSV columns of a transfer path file to field indices. Clear resets every index to
 * the fixed default order source-path, source-path-id, target-path, target-filename, total-bytes,
 * tag (0 to 5). ParseHeaders then moves each index to the column whose text matches a known name,
 * so a reader can look fields up by index whatever the column order.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;

	public class TransferPathCsvHeader
	{
		public const string HeaderSourcePath = "source-path";

		public const int HeaderSourcePathDefaultIndex = 0;

		public const string HeaderSourcePathId = "source-path-id";

		public const int HeaderSourcePathIdDefaultIndex = 1;

		public const string HeaderTargetFileName = "target-filename";

		public const int HeaderTargetPathDefaultIndex = 2;

		public const string HeaderTargetPath = "target-path";

		public const int HeaderTargetFileNameDefaultIndex = 3;

		public const string HeaderTotalBytes = "total-bytes";

		public const int HeaderTotalBytesDefaultIndex = 4;

		public const string HeaderTag = "tag";

		public const int HeaderTagDefaultIndex = 5;

		public TransferPathCsvHeader()
		{
			this.Clear();
		}

		public bool ParsedHeaders { get; set; }

		public int SourcePathFieldIndex { get; set; }

		public int SourcePathIdFieldIndex { get; set; }

		public int TagFieldIndex { get; set; }

		public int TargetPathFieldIndex { get; set; }

		public int TargetFileNameFieldIndex { get; set; }

		public int TotalBytesFieldIndex { get; set; }

		public void Clear()
		{
			this.ParsedHeaders = false;

			this.SourcePathFieldIndex = HeaderSourcePathDefaultIndex;
			this.SourcePathIdFieldIndex = HeaderSourcePathIdDefaultIndex;
			this.TargetPathFieldIndex = HeaderTargetPathDefaultIndex;
			this.TargetFileNameFieldIndex = HeaderTargetFileNameDefaultIndex;
			this.TotalBytesFieldIndex = HeaderTotalBytesDefaultIndex;
			this.TagFieldIndex = HeaderTagDefaultIndex;
		}

		/// <summary>
		/// Indices come from the first occurrence of each name, and names that don't match keep
		/// their current index. For example, the row "tag,source-path" sets TagFieldIndex 0 and
		/// SourcePathFieldIndex 1 and returns true, while "a,b" changes nothing and returns false,
		/// so the caller can treat that row as data.
		/// </summary>
		public bool ParseHeaders(string file, IEnumerable<string> line)
		{
			bool found = false;
			List<string> fields = line.ToList();

			if (fields.Contains(HeaderTotalBytes))
			{
				this.TotalBytesFieldIndex = fields.IndexOf(HeaderTotalBytes);
				found = true;
			}

			if (fields.Contains(HeaderSourcePath))
			{
				this.SourcePathFieldIndex = fields.IndexOf(HeaderSourcePath);
				found = true;
			}

			if (fields.Contains(HeaderSourcePathId))
			{
				this.SourcePathIdFieldIndex = fields.IndexOf(HeaderSourcePathId);
				found = true;
			}

			if (fields.Contains(HeaderTargetFileName))
			{
				this.TargetFileNameFieldIndex = fields.IndexOf(HeaderTargetFileName);
				found = true;
			}

			if (fields.Contains(HeaderTargetPath))
			{
				this.TargetPathFieldIndex = fields.IndexOf(HeaderTargetPath);
				found = true;
			}

			if (fields.Contains(HeaderTag))
			{
				this.TagFieldIndex = fields.IndexOf(HeaderTag);
				found = true;
			}

			// A row naming any known column must also name source-path, so "tag,total-bytes"
			// throws instead of being read as data.
			if (found && !fields.Contains(HeaderSourcePath))
			{
				throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Resources.CoreStrings.CsvRequiredHeaderMissingExceptionMessage, file, HeaderSourcePath));
			}

			return found;
		}
	}
}
