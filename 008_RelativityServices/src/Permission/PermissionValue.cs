/*
 * A PermissionRef with an added Selected flag, which its debugger display also shows.
 */
using System.Diagnostics;

namespace Relativity.Services.Permission
{
	[DebuggerDisplay("{Name} PermissionID:{PermissionID} ArtifactTypeID:{ArtifactType.ID} PermissionType:{PermissionType.ID} Selected:{Selected}")]
	public class PermissionValue : PermissionRef
	{
		public PermissionValue()
		{
		}

		public bool Selected { get; set; }
	}
}
