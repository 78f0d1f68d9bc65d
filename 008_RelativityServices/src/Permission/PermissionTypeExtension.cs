/*
 * Classifies a PermissionType as single (View, Edit, Delete, Secure, Add) or multiple (Other,
 * MassAction, Browser, AdminOperations, Custom) by calling PermissionType.Equals, so the test goes
 * by ID, not by reference. Unknown, with ID 0, fits neither group. A null argument throws at the
 * first Equals call.
 */
using Relativity.Services.Client;
using System;

namespace Relativity.Services.Permission
{
	public static class PermissionTypeExtension
	{
		public static bool IsSinglePermissionType(this PermissionType permissionType)
		{
			return permissionType.Equals(PermissionType.View) ||
				permissionType.Equals(PermissionType.Edit) ||
				permissionType.Equals(PermissionType.Delete) ||
				permissionType.Equals(PermissionType.Secure) ||
				permissionType.Equals(PermissionType.Add);
		}

		public static bool IsMultiplePermissionType(this PermissionType permissionType)
		{
			return permissionType.Equals(PermissionType.Other) ||
				permissionType.Equals(PermissionType.MassAction) ||
				permissionType.Equals(PermissionType.Browser) ||
				permissionType.Equals(PermissionType.AdminOperations) ||
				permissionType.Equals(PermissionType.Custom);
		}
	}
}
