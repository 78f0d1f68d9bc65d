/*
 * Adds no members to PermissionRef; it only adds the PDVMagic attribute and repeats the debugger
 * display.
 */
using Relativity.Kepler.Services;
using System.Diagnostics;

namespace Relativity.Services.Permission
{
	[PDVMagic]
	[DebuggerDisplay("{Name} PermissionID:{PermissionID} ArtifactTypeID:{ArtifactType.ID} PermissionType:{PermissionType.ID}")]
	public class Permission : PermissionRef
	{
		public Permission()
		{
		}
	}
}
