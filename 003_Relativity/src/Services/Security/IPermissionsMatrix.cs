/*
 * Internal counterpart of IPermissionHelper's ACL queries. It takes only artifact and permission
 * type IDs, so user and workspace are not arguments here.
 */
using System;
using System.Collections;	

namespace Relativity.Services.Security
{
    internal interface IPermissionsMatrix
    {
        ArrayList GetAclListArray(Int32 artifactTypeID, Int32 permissionTypeID);
        String GetAclListCsv(Int32 artifactTypeID, Int32 permissionTypeID);
        ArrayList GetEditAclList(Int32 artifactTypeID);
        ArrayList GetViewAclList(Int32 artifactTypeID);
        ArrayList GetDeleteAclList(Int32 artifactTypeID);
    }
}
