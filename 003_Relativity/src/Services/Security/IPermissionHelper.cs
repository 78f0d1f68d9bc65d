using System;
using System.Collections;	

namespace Relativity.Services.Security
{
    /// <summary>
    /// Gives the ACL lists for a user inside a workspace, and it must be disposed after use.
    /// </summary>
    public interface IPermissionHelper : IDisposable
    {
		/// <param name="userID">The ID of the user making the query.</param>
		/// <param name="workspaceID">The ID of the workspace in which the user is making the query.</param>
		/// <param name="artifactTypeID">The artifact type for which the query is being made. For example, if you wanted the ACL for the Document Object Type, then you would pass 10 for the artifact type ID.</param>
		/// <param name="permissionTypeID">Whether the query seeks the MassEdit, ViewAndExport, AddCaseText, Replace, ViewCaseText, DataGridView, FixIndex, View, Add, Edit, Change, Read, Update, Run, LinkToWebMail, Export, FullText, Toggle, Delete, Error, Print or Remove permissions.</param>
		ArrayList GetAclListArray(Int32 userID, Int32 workspaceID, Int32 artifactTypeID, Int32 permissionTypeID);
		String GetAclListCsv(Int32 userID, Int32 workspaceID, Int32 artifactTypeID, Int32 permissionTypeID);
		/// <summary>
		/// The Edit, View and Delete lists are shorthand forms of GetAclListArray for one
		/// permission type each.
		/// </summary>
		ArrayList GetEditAclList(Int32 userID, Int32 workspaceID, Int32 artifactTypeID);
		ArrayList GetViewAclList(Int32 userID, Int32 workspaceID, Int32 artifactTypeID);
		ArrayList GetDeleteAclList(Int32 userID, Int32 workspaceID, Int32 artifactTypeID);
    }
}
