/*
 * A folder reference that also carries the folder's full path as a string.
 */
namespace Relativity.Services.Folder
{
	public class FolderPath : FolderRef
	{
		public string FullPath { get; set; }
	}
}
