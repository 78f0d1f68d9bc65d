/*
 * Records, for one artifact ID, whether item-level security is enabled and when that last changed.
 */
using System;
using System.Diagnostics;

namespace Relativity.Services.Permission
{
	[DebuggerDisplay("{ArtifactID} Enabled:{Enabled}")]
	public class ItemLevelSecurity
	{
		/// <summary>
		/// LastModified defaults to DateTime.MinValue.
		/// </summary>
		public ItemLevelSecurity()
		{
			LastModified = DateTime.MinValue;
		}

		public int ArtifactID { get; set; }

		public bool Enabled { get; set; }

		public DateTime LastModified { get; set; }
	}
}
