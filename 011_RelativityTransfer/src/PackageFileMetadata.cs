namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Defines the metadata associated with a package file.
	/// </summary>
	public class PackageFileMetadata
	{
		/// <summary>
		/// Initializes a new instance of the Relativity.Transfer.PackageFileMetadata class.
		/// </summary>
		/// <param name="file">
		/// The full path to the package file.
		/// </param>
		/// <param name="fileName">
		/// The name of the package file.
		/// </param>
		public PackageFileMetadata(string file, string fileName)
		{
			// The three timestamps and the extract directory start unset, so null means the value
			// was never captured rather than a default date.
			this.CreationTime = null;
			this.ExtractDirectory = null;
			// Path and name are stored exactly as given, with no check that they agree or that
			// either is non-null.
			this.File = file;
			this.FileName = fileName;
			this.LastAccessTime = null;
			this.LastWriteTime = null;
		}

		/// <summary>
		/// Gets or sets the date and time the package file was created.
		/// </summary>
		public DateTime? CreationTime { get; set; }

		/// <summary>
		/// Gets or sets the name of the directory where the package contents were extracted.
		/// </summary>
		public string ExtractDirectory { get; set; }

		/// <summary>
		/// Gets or sets the path to the package file.
		/// </summary>
		public string File { get; set; }

		/// <summary>
		/// Gets or sets the name of the package file.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// Gets or sets the date and time the package file was last modified.
		/// </summary>
		public DateTime? LastWriteTime { get; set; }

		/// <summary>
		/// Gets or sets the date and time the package file was last accessed.
		/// </summary>
		public DateTime? LastAccessTime { get; set; }
	}
}
