/*
 * Holds one transfer path row as plain settable values; text fields start null, SourcePathId
 * starts unset, and TotalBytes starts at 0 when a row omits them.
 */
namespace Relativity.Transfer
{
	public class TransferPathRecord
	{
		public TransferPathRecord()
		{
			this.SourcePath = null;
			this.SourcePathId = null;
			this.Tag = null;
			this.TargetFileName = null;
			this.TargetPath = null;
			this.TotalBytes = 0;
		}

		public string SourcePath { get; set; }

		public long? SourcePathId { get; set; }

		public string Tag { get; set; }

		public string TargetPath { get; set; }

		public string TargetFileName { get; set; }

		public long TotalBytes { get; set; }
	}
}
