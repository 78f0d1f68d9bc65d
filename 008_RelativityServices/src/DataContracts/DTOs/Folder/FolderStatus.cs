/*
 * Carries two flags for a folder: whether it exists and whether it can be viewed.
 */
namespace Relativity.Services.DataContracts.DTOs.Folder
{
	public class FolderStatus
	{
		public bool Exists { get; set; }

		public bool CanView { get; set; }
	}
}
