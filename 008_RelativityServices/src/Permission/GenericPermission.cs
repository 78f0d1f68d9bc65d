/*
 * A node in a permission tree, with a name, editable and selected flags, an integer value and a
 * list of child nodes.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Relativity.Services.Permission
{
	[DebuggerDisplay("{Name} Editable:{Editable} Selected:{Selected}")]
	public class GenericPermission
	{
		/// <summary>
		/// Children starts as an empty list, so a leaf node has an empty list rather than null.
		/// </summary>
		public GenericPermission()
		{
			Children = new List<GenericPermission>();
		}

		public string Name { get; set; }

		public bool Editable { get; set; }

		public bool Selected { get; set; }

		public int Value { get; set; }

		public List<GenericPermission> Children { get; set; }
	}
}
