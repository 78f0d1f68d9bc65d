/*
 * Turns a loosely typed value into a FileRef: an existing FileRef is returned as is, and an
 * ExpandoObject is read for an ID and name under either of two key spellings.
 */
using System;
using System.Dynamic;
using Relativity.Kepler.Transport;
using Relativity.Services.Exceptions;
using Relativity.Services.Files;
using Relativity.Kepler.Serialization;

namespace Relativity.Services.Serialization
{
	public class FileRefHelper : IFileRefHelper
	{
		public FileRef DeserializeFileRef(object value)
		{
			var file = value as FileRef;
			if (file == null)
			{
				int fileID = 0;
				string fileName = string.Empty;

				if (value is ExpandoObject)
				{
					dynamic expando = value;
					// "FileId" wins over "FileID" when both keys exist, as "FileName" does over
					// "Filename" below.
					if (TransformHelpers.ExpandoContainsKey(expando, "FileId"))
					{
						fileID = TransformHelpers.ObjectAsLongToInt(expando.FileId, "FileId");
					}
					else if (TransformHelpers.ExpandoContainsKey(expando, "FileID"))
					{
						fileID = TransformHelpers.ObjectAsLongToInt(expando.FileID, "FileID");
					}
					if (TransformHelpers.ExpandoContainsKey(expando, "FileName"))
					{
						fileName = expando.FileName.ToString();

					}
					else if (TransformHelpers.ExpandoContainsKey(expando, "Filename"))
					{
						fileName = expando.Filename.ToString();
					}
				}


				// Throws only when both are missing, so ID 0 with a name, or ID 5 with no name,
				// passes; any other value type, null included, keeps both defaults and throws.
				if (fileID < 1 && fileName.Equals(string.Empty))
				{
					throw new ServiceSerializationException("Could not deserialize a valid FileRef");
				}

                file = new FileRef()
				{
					FileID = fileID,
				    Filename = fileName
				};
			}
			return file;
		}
	}
}
