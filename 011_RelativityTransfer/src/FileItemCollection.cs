using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Relativity.Transfer
{
	/// <summary>
	/// Provides an enumerable collection of <see cref="FileItem"/> instances.
	/// </summary>
	/// <remarks>
	/// The ONLY reason this class is required is because the Aspera.Sdk class has a problem with 
	/// enumerating over an IDictionary<string, string> that CANNOT handle folders associated with 
	/// them.
	/// </remarks>
	public class FileItemCollection : IEnumerable<FileItem>
	{
		/// <summary>
		/// Enumerated lazily on each GetEnumerator call, not copied.
		/// </summary>
		private readonly IEnumerable<FileInfo> fileItemsToEnumerate;

		public FileItemCollection(IEnumerable<FileInfo> fileInfos)
		{
			if (fileInfos == null)
			{
				throw new ArgumentNullException("fileInfos");
			}

			this.fileItemsToEnumerate = fileInfos;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public IEnumerator<FileItem> GetEnumerator()
		{
			foreach (var fileInfo in this.fileItemsToEnumerate)
			{
				// A new FileItem is created per enumeration, so results reflect the FileInfo state
				// at that time.
				yield return new FileItem
				{
					FolderName =
						PathHelper.ForceRemoveLongPathPrefix(
							fileInfo.DirectoryName),
					FullName =
						PathHelper.ForceRemoveLongPathPrefix(fileInfo.FullName),
					Length = fileInfo.Length,
					Name = fileInfo.Name
				};
			}
		}
	}
}
