/*
 * Identifies a file by its numeric ID and its filename.
 */
namespace Relativity.Services.Files
{
	public class FileRef
	{
		public int FileID { get; set; }

		public string Filename { get; set; }
	}
}
