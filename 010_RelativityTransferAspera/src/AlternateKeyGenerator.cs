namespace Relativity.Transfer.Aspera
{
	/// <summary>
	/// Defines a transfer path key generator that results in the same key from different string
	/// permutations series.
	/// </summary>
	internal class AlternateKeyGenerator : ITransferPathKeyGenerator
	{
		/// <summary>
		/// The file system service.
		/// </summary>
		private readonly IFileSystemService fileSystemService;

		/// <summary>
		/// Initializes a new instance of the <see cref="AlternateKeyGenerator"/> class.
		/// </summary>
		/// <param name="service">
		/// The file system service.
		/// </param>
		public AlternateKeyGenerator(IFileSystemService service)
		{
			// The service is stored without a null check, so a null service only fails later
			// inside GetKey when the target file name is empty or a target path must be combined.
			this.fileSystemService = service;
		}

		/// <summary>
		/// Gets a unique identifier for the specified <paramref name="path"/>  that is designed to be
		/// resilient against key collisions.
		/// </summary>
		/// <param name="path">
		/// The path to create a unique identifier for.
		/// </param>
		/// <returns>A <see cref="long"/> unique identifier for the path.</returns>
		public long GetKey(string path)
		{
			// Delegates straight to PrimaryKeyGenerator, so string keys from this class always
			// match the primary generator's keys for the same string.
			return PrimaryKeyGenerator.CreateKey(path);
		}

		/// <summary>
		/// Gets a unique identifier for the specified <paramref name="path"/>  that is designed to be
		/// resilient against key collisions.
		/// </summary>
		/// <param name="path">
		/// The path to create a unique identifier for.
		/// </param>
		/// <returns>A <see cref="long"/> unique identifier for the path.</returns>
		public long GetKey(TransferPath path)
		{
			if (path == null)
			{
				throw new System.ArgumentNullException("path");
			}

			// The target file name wins over the source file name, so two paths with different
			// sources but the same target name and folder get the same key.
			string targetfilename = path.TargetFileName;
			if (string.IsNullOrEmpty(targetfilename))
			{
				targetfilename = this.fileSystemService.GetFileName(path.SourcePath);
			}

			// A path with no usable file name maps to key 0, so all such paths share that one key.
			return string.IsNullOrEmpty(targetfilename)
				? 0L
				: this.GetKey(string.IsNullOrEmpty(path.TargetPath)
					? targetfilename
					: this.fileSystemService.Combine(path.TargetPath, targetfilename));
		}
	}
}
