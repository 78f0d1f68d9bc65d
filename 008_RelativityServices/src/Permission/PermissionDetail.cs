/*
 * A flat permission entry with an ID, a name and a selected flag; the debugger shows its name and
 * selection.
 */
using System.Diagnostics;

namespace Relativity.Services.Permission
{
	[DebuggerDisplay("{Name} IsSelected:{Selected}")]
	public class PermissionDetail
	{
		public PermissionDetail()
		{
		}

		public int PermissionID { get; set; }

		public string Name { get; set; }

		public bool Selected { get; set; }
	}
}
