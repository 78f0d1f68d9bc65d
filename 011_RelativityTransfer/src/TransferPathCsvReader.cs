/*
 * Reads transfer path records from a delimited text file through TextFieldParser, one row per
 * record, comma-delimited by default. Open must come before Read or GetRecord, which otherwise
 * throw InvalidOperationException. A caller loops on Read, which reports whether data remains, and
 * calls GetRecord for each row. Header detection and column indices are handled by a
 * TransferPathCsvHeader that Close resets.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;

	using Microsoft.VisualBasic.FileIO;

	public class TransferPathCsvReader : ITransferPathReader
	{
		private readonly TransferPathCsvHeader header = new TransferPathCsvHeader();

		private bool disposed;

		private TextFieldParser parser;

		private string csvFile;

		public TransferPathCsvReader()
		{
			this.Delimiters = new List<string> { "," };
			this.disposed = false;
		}

		public IList<string> Delimiters { get; }

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "The object is disposed within the Dispose method.")]
		public void Open(string file)
		{
			this.CheckDisposed();

			// Closing first releases any earlier parser and clears the header indices, so a new
			// file's header row is detected afresh.
			this.Close();
			this.parser = new TextFieldParser(file) { TextFieldType = FieldType.Delimited };
			this.parser.SetDelimiters(this.Delimiters.ToArray());
			this.csvFile = file;
		}

		public void Close()
		{
			this.CheckDisposed();

			this.header.Clear();
			this.parser?.Dispose();
		}

		public TransferPathRecord GetRecord()
		{
			this.CheckDisposed();
			this.CheckOpen();

			string[] fields = this.parser.ReadFields();

			if (fields == null || fields.Length == 0)
			{
				return null;
			}

			// If the row names known columns, it is consumed as the header and the next row
			// becomes the record; otherwise the row is read as data under the default indices.
			if (this.header.ParsedHeaders == false)
			{
				if (this.header.ParseHeaders(this.csvFile, fields))
				{
					fields = this.parser.ReadFields();

					if (fields == null || fields.Length == 0)
					{
						return null;
					}
				}
			}

			TransferPathRecord record = new TransferPathRecord();

			// Short rows leave later properties at their defaults: with default indices, the row
			// "C:\a.txt" sets only SourcePath and leaves TotalBytes at 0.
			if (fields.Length > this.header.SourcePathFieldIndex)
			{
				record.SourcePath = fields[this.header.SourcePathFieldIndex];
			}

			if (fields.Length > this.header.TargetPathFieldIndex)
			{
				record.TargetPath = fields[this.header.TargetPathFieldIndex];
			}

			if (fields.Length > this.header.TargetFileNameFieldIndex)
			{
				record.TargetFileName = fields[this.header.TargetFileNameFieldIndex];
			}

			if (fields.Length > this.header.TotalBytesFieldIndex)
			{
				string totalBytes = fields[this.header.TotalBytesFieldIndex];
				if (!string.IsNullOrEmpty(totalBytes))
				{
					// Non-numeric text makes Parse throw FormatException rather than skipping the
					// row.
					record.TotalBytes = long.Parse(totalBytes);
				}
			}

			if (fields.Length > this.header.TagFieldIndex)
			{
				record.Tag = fields[this.header.TagFieldIndex];
			}

			if (fields.Length > this.header.SourcePathIdFieldIndex)
			{
				string sourcePathId = fields[this.header.SourcePathIdFieldIndex];
				if (!string.IsNullOrEmpty(sourcePathId))
				{
					record.SourcePathId = int.Parse(sourcePathId);
				}
			}

			return record;
		}

		public bool Read()
		{
			this.CheckDisposed();
			this.CheckOpen();

			return !this.parser.EndOfData;
		}

		private void CheckOpen()
		{
			if (this.parser == null || string.IsNullOrEmpty(this.csvFile))
			{
				throw new InvalidOperationException(Resources.CoreStrings.CsvFileNotOpenedExceptionMessage);
			}
		}

		private void CheckDisposed()
		{
			if (this.disposed)
			{
				throw new ObjectDisposedException(Resources.CoreStrings.ObjectDisposedExceptionMessage);
			}
		}

		/// <summary>
		/// The parser is released only once; repeated calls just mark the reader disposed again.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (this.disposed == false)
			{
				if (disposing && (this.parser != null))
				{
					this.parser.Dispose();
					this.parser = null;
				}
			}

			this.disposed = true;
		}
	}
}
