/*
 * Describes one item to transfer: its source, target folder and optional file name, direction,
 * byte count and attributes, plus a Data dictionary for extra values keyed by string.
 * ValidateAttributes checks that the attribute flags form a valid combination.
 */
namespace Relativity.Transfer
{
	using System.Collections.Generic;
	using System.Globalization;

	using Relativity.Transfer.Resources;

	/// <summary>
	/// A file or directory to transfer, with where it goes.
	/// </summary>
	public sealed class TransferPath
	{
		public TransferPath()
		{
			// Every constructor chains here, so Data is never null.
			this.Data = new Dictionary<string, object>();
		}

		public TransferPath(string sourcePath, TransferPathAttributes attributes, string targetPath, TransferDirection direction)
			: this(sourcePath, attributes, targetPath, direction, null, 0)
		{
		}

		/// <summary>
		/// Through the shorter constructor, targetFileName is null and bytes is 0.
		/// </summary>
		public TransferPath(string sourcePath, TransferPathAttributes attributes, string targetPath, TransferDirection direction, string targetFileName, long bytes)
			: this()
		{
			this.SourcePath = sourcePath;
			this.PathAttributes = attributes;
			this.TargetPath = targetPath;
			this.Direction = direction;
			this.TargetFileName = targetFileName;
			this.Bytes = bytes;
		}

		public long Bytes { get; set; }

		public IDictionary<string, object> Data { get; }

		public TransferDirection Direction { get; set; }

		public int Order { get; set; }

		public TransferPathAttributes PathAttributes { get; set; }

		public string SourcePath { get; set; }

		public long? SourcePathId { get; set; }

		public object Tag { get; set; }

		public string TargetFileName { get; set; }

		public string TargetPath { get; set; }

		public void AddData(string key, object value)
		{
			// Assigning through the indexer adds a new key or overwrites an existing one; a null
			// key throws ArgumentNullException.
			this.Data[key] = value;
		}

		/// <summary>
		/// Throws <see cref="TransferPathAttributeException"/> unless the path is exactly one of file or directory, and only a directory is empty.
		/// </summary>
		public void ValidateAttributes()
		{
			// For example, File|Directory fails the first check and neither flag fails the second.
			// File|Empty fails the third, with SourcePath in the message, while Directory|Empty
			// passes.
			bool file = this.PathAttributes.HasFlag(TransferPathAttributes.File);
			bool directory = this.PathAttributes.HasFlag(TransferPathAttributes.Directory);
			if (file && directory)
			{
				throw new TransferPathAttributeException(CoreStrings.TransferPathCannotBeFileAndDirectoryExceptionMessage);
			}

			if (!file && !directory)
			{
				throw new TransferPathAttributeException(CoreStrings.TransferPathMustBeFileOrDirectoryExceptionMessage);
			}

			if (file && this.PathAttributes.HasFlag(TransferPathAttributes.Empty))
			{
				throw new TransferPathAttributeException(
					string.Format(CultureInfo.CurrentCulture, CoreStrings.TransferPathEmptyFileExceptionMessage, this.SourcePath));
			}
		}
	}
}
