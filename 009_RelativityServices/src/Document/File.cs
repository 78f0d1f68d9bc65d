/*
 * Document file record: a file reference plus ordering, type, rotation, storage location and a
 * repository flag.
 */
using System;

namespace Relativity.Services.Document
{
	public class File : Relativity.Services.Files.FileRef
	{
		public string Guid { get; set; }

		public int Order { get; set; }

		public int Type { get; set; }

		public int DocumentArtifactID { get; set; }

		public int Rotation { get; set; }

		public string Identifier { get; set; }

		public string Location { get; set; }

		public bool InRepository { get; set; }

		/// <summary>
		/// Nullable, so an unset size stays null rather than zero.
		/// </summary>
		public long? Size { get; set; }

		public string Details { get; set; }
	}
}
