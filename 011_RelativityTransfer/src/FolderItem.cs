namespace Relativity.Transfer
{
	/// <summary>
	/// A folder found by the file system service.
	/// </summary>
	public class FolderItem
	{
		public string FullName { get; set; }

		public string Name { get; set; }

		public string Parent { get; set; }
	}
}
