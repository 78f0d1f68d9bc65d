namespace Relativity.Transfer
{
	/// <summary>
	/// A file found by the file system service.
	/// </summary>
	public class FileItem
	{
		public string FolderName { get; set; }

		public string FullName { get; set; }

		public long Length { get; set; }

		public string Name { get; set; }
	}
}
