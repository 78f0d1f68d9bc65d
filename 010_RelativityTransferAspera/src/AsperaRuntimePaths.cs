/*
 * Derives the bin and etc folder paths of an Aspera runtime from one root folder, and creates
 * those folders on request.
 */
namespace Relativity.Transfer.Aspera
{
	using System;
	using System.IO;

	/// <summary>
	/// The folders and files of an installed Aspera runtime: bin (the ascp engine) and etc (aspera.conf).
	/// </summary>
	internal class AsperaRuntimePaths
	{
		public AsperaRuntimePaths(string rootDirectory, bool useAscp4)
		{
			if (string.IsNullOrEmpty(rootDirectory))
			{
				throw new ArgumentNullException(nameof(rootDirectory));
			}

			this.BinDirectory = Path.Combine(rootDirectory, "bin");
			this.EtcDirectory = Path.Combine(rootDirectory, "etc");
			string engine = useAscp4 ? "ascp4" : "ascp";
			// The engine name gets .exe only on Windows NT. For example, with useAscp4 false this
			// gives bin\ascp.exe on Windows and bin/ascp on other platforms.
			this.AsperaEngineFile = Path.Combine(this.BinDirectory, Environment.OSVersion.Platform == PlatformID.Win32NT ? engine + ".exe" : engine);
			this.AsperaConfigFile = Path.Combine(this.EtcDirectory, "aspera.conf");
		}

		public string BinDirectory { get; }

		public string EtcDirectory { get; }

		public string AsperaEngineFile { get; }

		public string AsperaConfigFile { get; set; }

		/// <summary>
		/// CreateDirectory does nothing for a folder that already exists, so calling Create again
		/// is harmless.
		/// </summary>
		public void Create()
		{
			Directory.CreateDirectory(this.BinDirectory);
			Directory.CreateDirectory(this.EtcDirectory);
		}
	}
}
