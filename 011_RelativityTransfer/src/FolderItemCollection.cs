using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents a collection of folder items.
	/// </summary>
	public class FolderItemCollection : IEnumerable<FolderItem>
	{
		/// <summary>
		/// Held as given and enumerated lazily, so the directories are walked again each time the
		/// collection is enumerated.
		/// </summary>
		private readonly IEnumerable<DirectoryInfo> folderItemsToEnumerate;

		/// <summary>
		/// Initializes a new instance of the <see cref="FolderItemCollection" /> class.
		/// </summary>
		/// <param name="directoryInfos">Represents the directory INFOs being enumerated.</param>
		public FolderItemCollection(IEnumerable<DirectoryInfo> directoryInfos)
		{
			if (directoryInfos == null)
			{
				throw new ArgumentNullException(nameof(directoryInfos));
			}

			this.folderItemsToEnumerate = directoryInfos;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public IEnumerator<FolderItem> GetEnumerator()
		{
			foreach (var directoryInfo in this.folderItemsToEnumerate)
			{
				// Long path prefixes are stripped so reported paths keep their plain form; a root
				// directory has no parent and gets an empty parent string.
				yield return new FolderItem
				{
					FullName = directoryInfo.FullName.ForceRemoveLongPathPrefix(),
					Name = directoryInfo.Name,
					Parent = (directoryInfo.Parent?.FullName).ForceRemoveLongPathPrefix() ?? string.Empty
				};
			}
		}
	}
}
