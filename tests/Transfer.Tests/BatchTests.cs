/*
 * Tests that a CSV of transfer paths is split into batch files on disk and read back as transfer
 * requests, and that bad CSV input fails. Each test gets its own temporary directory, created in
 * the constructor and removed by Dispose. WriteAsync writes the CSV text into that directory and
 * opens a TransferPathCsvReader on it. It then hands the reader to SerializedBatchWriter, which
 * writes the batch files into the same directory. One test changes the process-wide
 * MaxFilesPerBatch and puts it back in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Relativity.Transfer;
using Relativity.Transfer.Dto;
using Xunit;

namespace Transfer.Tests
{
	public sealed class BatchTests : IDisposable
	{
		private readonly TempDirectory temp = new TempDirectory();

		public BatchTests() => this.temp.Create();

		public void Dispose() => this.temp.Dispose();

		[Fact]
		public async Task CsvPathsAreWrittenToBatchesThatReadBackAsRequests()
		{
			// The setting is global, so the old value is kept here and restored in finally for the
			// other tests.
			long maxFiles = GlobalSettings.Instance.MaxFilesPerBatch;
			// With a limit of 2 and three records, the writer must split them into a batch of 2
			// files and a batch of 1.
			GlobalSettings.Instance.MaxFilesPerBatch = 2;
			try
			{
				SerializedPathsResult result = await this.WriteAsync(
					"target-path,source-path,total-bytes,source-path-id,tag\n/t,/a/1.txt,10,7,x\n/t,/a/2.txt,20,8,y\n/t,/a/3.txt,30,9,z\n");

				Assert.Equal(3, result.TotalFileCount);
				// 10 + 20 + 30 from the total-bytes column.
				Assert.Equal(60, result.TotalByteCount);
				// Sorting by BatchNumber keeps the checks below independent of the order the
				// result lists batches in.
				var batches = result.Batches.OrderBy(x => x.BatchNumber).ToList();
				Assert.Equal(new[] { 2L, 1 }, batches.Select(x => x.TotalFileCount));
				// The first batch file was written before the last one existed; its count is brought up to date.
				Assert.Equal(2, JsonFileSerializer.Deserialize<SerializedPathsBatchDto>(batches[0].File).TotalBatchCount);

				// Reading each batch back and flattening them gives the paths in CSV order across
				// both batches.
				var paths = batches.SelectMany(x => TransferRequest.FromSerializedBatch(x).Paths).ToList();
				Assert.Equal(new[] { "/a/1.txt", "/a/2.txt", "/a/3.txt" }, paths.Select(x => x.SourcePath));
				Assert.Equal(new long?[] { 7, 8, 9 }, paths.Select(x => x.SourcePathId));
				Assert.All(paths, x => Assert.Equal("/t", x.TargetPath));
				Assert.Equal(TransferDirection.Upload, TransferRequest.FromSerializedBatch(batches[1]).Direction);
				Assert.Equal("z", paths[2].Tag);
			}
			finally
			{
				GlobalSettings.Instance.MaxFilesPerBatch = maxFiles;
			}
		}

		[Fact]
		public async Task AHeaderWithoutTheSourcePathColumnIsRejected()
		{
			// The header has target-path and total-bytes but no source-path column, and the
			// message must name the missing column.
			var error = await Assert.ThrowsAsync<InvalidOperationException>(() => this.WriteAsync("target-path,total-bytes\n/t,10\n"));
			Assert.Contains(TransferPathCsvHeader.HeaderSourcePath, error.Message);
		}

		[Fact]
		public async Task ARecordWithoutASourcePathEndsTheBatches()
		{
			// The second record leaves its first field empty; a TransferException is expected
			// rather than the record being skipped.
			await Assert.ThrowsAsync<TransferException>(() => this.WriteAsync("/a/1.txt,,/t\n,,/t\n"));
		}

		/// <summary>
		/// The reader is disposed in finally whether Open or the write succeeds or throws.
		/// </summary>
		private async Task<SerializedPathsResult> WriteAsync(string csv)
		{
			string file = Path.Combine(this.temp.Directory, "paths.csv");
			File.WriteAllText(file, csv);
			var reader = new TransferPathCsvReader();
			try
			{
				reader.Open(file);
				return await new SerializedBatchWriter(reader, new NullTransferLog()).WriteAsync(this.temp.Directory, true, CancellationToken.None);
			}
			finally
			{
				reader.Dispose();
			}
		}
	}
}
