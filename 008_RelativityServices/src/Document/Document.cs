/*
 * Defines a document reference that holds an artifact ID and an identifier, either of which a
 * constructor may set, and a Document subclass that also records the folder holding the document.
 */
using Relativity.Services.Folder;

namespace Relativity.Services.Document
{
    public class Document : DocumentRef
	{
		/// <summary>
		/// Only the identifier and folder are set here, so ArtifactID stays 0 until it is assigned.
		/// </summary>
		public Document(string identifier, FolderRef folder) : base(identifier)
		{
			this.Folder = folder;
		}

		public FolderRef Folder { get; set; }
	}

	public class DocumentRef
	{
		public DocumentRef()
		{
		}

		public DocumentRef(int artifactID)
		{
			ArtifactID = artifactID;
		}

		public DocumentRef(int artifactID, string identifier)
		{
			ArtifactID = artifactID;
			Identifier = identifier;
        }

        public DocumentRef(string identifier)
        {
            Identifier = identifier;
        }

		public int ArtifactID
		{
			get;
			set;
		}

		public string Identifier
		{
			get;
			set;
		}
	}
}
