/*
 * Writes an aspera.conf XML file into the runtime etc directory by filling the thread counts and
 * resume suffix from the client configuration into a fixed template. Build sets the config file
 * path on the shared paths object and creates the directories. It skips the write when the
 * existing file's trimmed text matches the new content, ignoring case. Write errors are swallowed,
 * so the caller gets no signal that the file was not updated.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Relativity.Transfer.Aspera
{
	#region Using Directives

	#endregion

	internal class AsperaConfBuilder
	{
		private readonly AsperaRuntimePaths paths;

		public AsperaConfBuilder(AsperaRuntimePaths paths)
		{
			if (paths == null)
			{
				throw new ArgumentNullException("paths");
			}

			this.paths = paths;
		}

		[SuppressMessage(
			"Microsoft.Design",
			"CA1031:DoNotCatchGeneralExceptionTypes",
			Justification = "Prevent unnecessary failures if the file is already in use.")]
		public void Build(AsperaClientConfiguration configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			IFileSystemService fileSystemService = ServiceObjectLocator.GetService<IFileSystemService>();
			// Setting AsperaConfigFile changes the shared paths object, so anything else holding
			// the same instance sees this path after Build has run.
			this.paths.AsperaConfigFile = fileSystemService.Combine(this.paths.EtcDirectory, "aspera.conf");

			StringBuilder sb = new StringBuilder(@"
<?xml version='1.0' encoding='UTF-8'?>
<CONF version=""2"">
    <default>
        <file_system>
            <meta_threads><@MetaThreadCount></meta_threads>
            <write_threads><@WriteThreadCount></write_threads>
            <scan_threads><@ScanThreadCount></scan_threads>
            <read_threads><@ReadThreadCount></read_threads>
            <resume_suffix><@ResumeSuffix></resume_suffix>
        </file_system>
    </default>
</CONF>");

			// Each placeholder appears once in the template, so each Replace fills exactly one XML
			// element with the configured value.
			sb.Replace("<@MetaThreadCount>", configuration.MetaThreadCount.ToString());
			sb.Replace("<@WriteThreadCount>", configuration.WriteThreadCount.ToString());
			sb.Replace("<@ScanThreadCount>", configuration.ScanThreadCount.ToString());
			sb.Replace("<@ReadThreadCount>", configuration.ReadThreadCount.ToString());
			sb.Replace("<@ResumeSuffix>", configuration.ResumeSuffix);

			this.paths.Create();
			// Trimming removes the leading newline of the verbatim literal, so the file starts
			// with the XML declaration and can be compared with the trimmed existing text below.
			string content = sb.ToString().Trim();
			if (fileSystemService.FileExists(this.paths.AsperaConfigFile))
			{
				// Only write the config file if it is out-of-date. Do not write it if it is the same.
				// This is an optimization to not fail to write the file if some other aspera process is holding the file lock.
				string fileText = fileSystemService.ReadAllText(this.paths.AsperaConfigFile);

				// ReadAllText may return empty text, and Trim is applied only when there is
				// content to trim.
				if (!string.IsNullOrEmpty(fileText))
				{
					fileText = fileText.Trim();
				}

				// The ordinal comparison ignores case, so an existing file that differs only in
				// letter case counts as current and is left untouched.
				if (string.Compare(fileText, content, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return;
				}
			}

			try
			{
				fileSystemService.WriteAllText(this.paths.AsperaConfigFile, content);
			}
			catch (Exception)
			{
				// Supress errors when the file cannot be written.
			}
		}
	}
}
