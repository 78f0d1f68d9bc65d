namespace Relativity.Transfer.Aspera
{
	using System;
	using System.IO;

	/// <summary>
	/// Lays out the Aspera runtime the FASP manager and the ascp checks use: its folders and aspera.conf.
	/// </summary>
	/// <remarks>
	/// The ascp binaries are content of the Aspera SDK, which is not shipped here: the engine file stays where
	/// <see cref="AsperaRuntimePaths.AsperaEngineFile"/> names it and the checks that run it report it missing.
	/// </remarks>
	internal class AsperaRuntime
	{
		public static readonly string DefaultRootDirectory = Path.Combine(Path.GetTempPath(), "aspera-runtime");

		public AsperaRuntimePaths Paths { get; private set; }

		public void Install(AsperaClientConfiguration configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException(nameof(configuration));
			}

			this.Paths = new AsperaRuntimePaths(Path.Combine(DefaultRootDirectory, configuration.AscpClientVersion.ToString()), configuration.UseAscp4);
			new AsperaConfBuilder(this.Paths).Build(configuration);
		}
	}
}
