/*
 * Tests LocalPathEnumerator searching a real folder tree for files and empty folders. It checks
 * the counts, the target paths, the progress event and serialization to batch files. It also
 * checks that an over-long path is either skipped or stops the search, and that a missing search
 * path is rejected. The constructor builds docs/a.txt (3 bytes), docs/sub/b.txt (5 bytes) and an
 * empty docs/empty. Each test builds a new context through CreateContext, which searches that tree
 * and maps it under "/target".
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Relativity.Transfer;
using Xunit;

namespace Transfer.Tests
{
	public sealed class EnumeratorTests : IDisposable
	{
		private readonly TempDirectory temp = new TempDirectory();
		/// <summary>
		/// Root of the built tree, used as the single search path of every context.
		/// </summary>
		private readonly string root;

		public EnumeratorTests()
		{
			this.temp.Create();
			this.root = Path.Combine(this.temp.Directory, "docs");
			Directory.CreateDirectory(Path.Combine(this.root, "sub"));
			Directory.CreateDirectory(Path.Combine(this.root, "empty"));
			File.WriteAllText(Path.Combine(this.root, "a.txt"), "abc");
			File.WriteAllText(Path.Combine(this.root, "sub", "b.txt"), "hello");
		}

		public void Dispose() => this.temp.Dispose();

		[Fact]
		public async Task LocalSearchFindsFilesAndEmptyFoldersUnderTheTarget()
		{
			PathEnumeratorContext context = this.CreateContext();
			context.ValidateTotalFileCount = true;
			long published = 0;
			// The handler keeps the TotalFiles of the last event raised.
			context.PathsEnumerated += (sender, e) => published = e.TotalFiles;

			EnumeratedPathsResult result = await CreateEnumerator(new PathValidationProvider()).EnumerateAsync(context);

			Assert.Equal(2, result.TotalFileCount);
			// 3 bytes from a.txt plus 5 from b.txt.
			Assert.Equal(8, result.TotalByteCount);
			var targets = result.Paths.ToDictionary(x => Path.GetFileName(x.SourcePath), x => x.TargetPath);
			// The searched folder's name is kept under the target: a.txt at the root of docs maps
			// to /target/docs, and b.txt maps to /target/docs/sub.
			Assert.Equal("/target/docs", targets["a.txt"]);
			Assert.Equal("/target/docs/sub", targets["b.txt"]);
			// The empty folder is reported only because CreateContext turns on
			// TransferEmptyDirectories.
			Assert.Equal(TransferPathAttributes.Directory | TransferPathAttributes.Empty, result.Paths.Single(x => x.SourcePath.EndsWith("empty")).PathAttributes);
			Assert.Equal(2, published);
		}

		[Fact]
		public async Task LocalSearchIsSerializedToBatchFiles()
		{
			SerializedPathsResult result = await CreateEnumerator(new PathValidationProvider()).SerializeAsync(this.temp.Directory, this.CreateContext());

			SerializedBatch batch = Assert.Single(result.Batches);
			Assert.Equal(2, batch.TotalFileCount);
			// Entries that are not plain files, such as the empty folder, are filtered out, and
			// sorting by name removes any dependence on search order.
			Assert.Equal(new[] { "a.txt", "b.txt" }, TransferRequest.FromSerializedBatch(batch).Paths.Where(x => x.PathAttributes == TransferPathAttributes.File).Select(x => Path.GetFileName(x.SourcePath)).OrderBy(x => x));
		}

		[Fact]
		public async Task APathTooLongIsSkippedOrStopsTheSearch()
		{
			// This path is root plus "/sub/" plus 44 characters, 49 past the root, which exceeds
			// the limit of root + 20. The other entries stay within it: "/sub/b.txt" adds 10 and
			// "/a.txt" adds 6.
			File.WriteAllText(Path.Combine(this.root, "sub", new string('x', 40) + ".txt"), "long");
			var validation = new PathValidationProvider();
			validation.Register(new PathLengthValidator(new ClientLimits { MaxSupportedPathLength = this.root.Length + 20 }, new FileSystemService(), new NullTransferLog()));
			bool skip = GlobalSettings.Instance.SkipTooLongPaths;
			try
			{
				GlobalSettings.Instance.SkipTooLongPaths = true;
				EnumeratedPathsResult result = await CreateEnumerator(validation).EnumerateAsync(this.CreateContext());
				Assert.Equal(2, result.TotalFileCount);
				// The long file is not counted; it appears as the only error path.
				Assert.Contains(new string('x', 40), Assert.Single(result.ErrorPaths).Path);

				GlobalSettings.Instance.SkipTooLongPaths = false;
				Exception error = await Record.ExceptionAsync(() => CreateEnumerator(validation).EnumerateAsync(this.CreateContext()));
				// The exception is accepted either bare or wrapped in an AggregateException, whose
				// flattened inner exception is checked.
				Assert.IsType<PathTooLongException>((error as AggregateException)?.Flatten().InnerException ?? error);
			}
			finally
			{
				GlobalSettings.Instance.SkipTooLongPaths = skip;
			}
		}

		[Fact]
		public async Task AMissingSearchPathIsRejected()
		{
			PathEnumeratorContext context = this.CreateContext();
			// Replaces the only search path with a folder that does not exist.
			context.SearchPaths[0] = Path.Combine(this.root, "missing");
			await Assert.ThrowsAsync<ArgumentException>(() => CreateEnumerator(new PathValidationProvider()).EnumerateAsync(context));
		}

		private static LocalPathEnumerator CreateEnumerator(IPathValidationProvider validation) =>
			new LocalPathEnumerator(new NullTransferLog(), validation, new FileSystemService());

		/// <summary>
		/// A fresh context each call, since tests change it.
		/// </summary>
		private PathEnumeratorContext CreateContext()
		{
			// A Unix target makes the enumerator join target paths with forward slashes.
			var context = new PathEnumeratorContext { TargetPath = "/target", IsTargetPathUnix = true };
			context.SearchPaths.Add(this.root);
			context.Configuration.TransferEmptyDirectories = true;
			return context;
		}
	}
}
