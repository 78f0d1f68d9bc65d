/*
 * Tests that ClientConfiguration turns a dictionary of text values into typed settings, and that
 * PathHelper joins, splits and converts Unix and Windows paths. Also tests that
 * PathLengthValidator reports an over-long target. The validator returns an error result when the
 * global SkipTooLongPaths is set, and throws when it is cleared. That global is saved and restored
 * around the test.
 */
using System.Collections.Generic;
using System.IO;
using Relativity.Transfer;
using Xunit;

namespace Transfer.Tests
{
	public class ConfigurationAndPathTests
	{
		[Fact]
		public void ConfigurationReadsTypedTextAndFallsBackToDefaults()
		{
			// The values are strings under hyphenated keys; they must be parsed into a double, an
			// int and an enum.
			var configuration = new ClientConfiguration(
				new Dictionary<string, object>
				{
					["http-timeout-seconds"] = "12.5",
					["max-job-retry-attempts"] = "7",
					["client"] = "Http",
					["overwrite-files"] = "not a flag"
				});

			Assert.Equal(12.5, configuration.HttpTimeoutSeconds);
			Assert.Equal(7, configuration.MaxJobRetryAttempts);
			Assert.Equal(WellKnownTransferClient.Http, configuration.Client);
			// "not a flag" does not parse as a boolean, so the default is kept instead of an
			// exception being raised.
			Assert.Equal(ClientConfiguration.DefaultOverWriteFiles, configuration.OverwriteFiles);
			// A key that is absent also yields the default.
			Assert.Equal(ClientConfiguration.DefaultMaxHttpRetryAttempts, configuration.MaxHttpRetryAttempts);
			Assert.Contains(ClientConfiguration.GetReflectedDocItems(configuration), x => x.Key == "http-timeout-seconds");

			var copy = new ClientConfiguration();
			// Copying with false leaves the retry count at its default; copying again with true
			// brings over the 7.
			copy.Copy(configuration, false);
			Assert.Equal(ClientConfiguration.DefaultMaxJobRetryAttempts, copy.MaxJobRetryAttempts);
			copy.Copy(configuration, true);
			Assert.Equal(7, copy.MaxJobRetryAttempts);
		}

		[Fact]
		public void PathHelpersJoinAndSplitUnixAndWindowsPaths()
		{
			// A null file name keeps the source's name, and the target's trailing slash is not
			// doubled.
			Assert.Equal("/t/a.txt", PathHelper.GetTargetFilePath("/src/a.txt", "/t/", null));
			Assert.Equal("/t/b.txt", PathHelper.GetTargetFilePath("/src/a.txt", "/t", "b.txt"));
			// Backslashes become forward slashes, a leading slash is added, and the trailing
			// separator is not repeated.
			Assert.Equal("/a/b/c.txt", PathHelper.CombineUnix("a\\b\\", "c.txt"));
			Assert.Equal("a/b", PathHelper.GetRelativePathDirectory("a/b/c.txt"));
			// A name with no directory part gives the root "/".
			Assert.Equal("/", PathHelper.GetRelativePathDirectory("c.txt"));
			// A leading "//" becomes a UNC "\\" prefix.
			Assert.Equal("\\\\server\\share\\x", PathHelper.ToWindowsPath("//server/share/x"));
			Assert.True(PathHelper.IsUnixPath("/x"));
			Assert.False(PathHelper.IsUnixPath("C:/x"));
			string uri = "file:///tmp/x.txt";
			// The file URI is rewritten in place through the ref argument to a plain path.
			PathHelper.NormalizePath(ref uri);
			Assert.Equal("/tmp/x.txt", uri);
		}

		[Fact]
		public void ATargetPathTooLongIsReportedAgainstTheTarget()
		{
			var validation = new PathValidationProvider();
			// The target "/a/rather/long/target" is 21 characters, over the limit of 20, while the
			// source "/s/a.txt" is within it.
			validation.Register(new PathLengthValidator(new ClientLimits { MaxSupportedPathLength = 20 }, new FileSystemService(), new NullTransferLog()));
			var path = new TransferPath("/s/a.txt", TransferPathAttributes.File, "/a/rather/long/target", TransferDirection.Upload);
			bool skip = GlobalSettings.Instance.SkipTooLongPaths;
			try
			{
				GlobalSettings.Instance.SkipTooLongPaths = true;
				PathValidationResult result = validation.Validate(path);
				Assert.Equal(PathValidationStatus.TargetPathToLong, result.Status);
				// The error path names the target, not the source.
				Assert.Equal("/a/rather/long/target", result.CreatesErrorPath().Path);

				GlobalSettings.Instance.SkipTooLongPaths = false;
				Assert.Throws<PathTooLongException>(() => validation.Validate(path));
			}
			finally
			{
				GlobalSettings.Instance.SkipTooLongPaths = skip;
			}
		}
	}
}
