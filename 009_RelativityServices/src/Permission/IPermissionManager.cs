using System.Collections.Generic;
using System.Threading.Tasks;
using Relativity.Kepler.Services;
using Relativity.Services.Group;

namespace Relativity.Services.Permission
{
    /// <summary>
    /// Provides methods for performing CRUD operations on the Permission Service.
    /// </summary>
    [WebService("Permission Manager")]
    [ServiceAudience(Audience.Private)]
    public interface IPermissionManager : System.IDisposable
    {
        #region Get/AddRemove Groups

        /// <summary>  
        /// Gets the admin group selector.
        /// </summary>
        /// <returns>The admin group selector.</returns>
        Task<GroupSelector> GetAdminGroupSelectorAsync();
        
        /// <summary>  
        /// Adds and removes groups from the admin group selector.
        /// </summary>
        /// <param name="groupSelector">The group selector.</param>
        Task AddRemoveAdminGroupsAsync(GroupSelector groupSelector);

        /// <summary>  
        /// Gets the workspace group selector.
        /// </summary>
        /// <param name="workspaceArtifactID">The workspace identifier.</param>
        /// <returns>The workspace group selector.</returns>
        Task<GroupSelector> GetWorkspaceGroupSelectorAsync(int workspaceArtifactID);

        /// <summary>  
        /// Adds and removes groups from the workspace group selector.
        /// </summary>
        /// <param name="workspaceArtifactID">The workspace identifier.</param>
        /// <param name="groupSelector">The group selector.</param>
        Task AddRemoveWorkspaceGroupsAsync(int workspaceArtifactID, GroupSelector groupSelector);

        /// <summary>  
        /// Gets the item group selector.
        /// </summary>
        /// <param name="workspaceArtifactID">The workspace identifier.</param>
        /// <param name="artifactID">The object's artifact identifier.</param>
        /// <returns>The item Group Selector.</returns>
        Task<GroupSelector> GetItemGroupSelectorAsync(int workspaceArtifactID, int artifactID);

        /// <summary>  
        /// Adds and removes groups from the item group selector.
        /// </summary>
        /// <param name="workspaceArtifactID">The workspace identifier.</param>
        /// <param name="artifactID">The object's artifact identifier.</param>
        /// <param name="groupSelector">The group selector.</param>
        Task AddRemoveItemGroupsAsync(int workspaceArtifactID, int artifactID, GroupSelector groupSelector);

        #endregion

        #region Get/Set specialized permissions

        /// <summary>
        /// Retrieves a set of specialized permissions for the admin group.  Pass in null to get the values for all groups.
        /// </summary>
        /// <param name="group">(OPTIONAL) The group ref</param>
        /// <returns>Specialized permission values for an admin group.</returns>
        Task<GroupPermissions> GetAdminGroupPermissionsAsync(GroupRef group);

        /// <summary>
        /// Updates specialized permissions for a group.
        /// </summary>
        /// <param name="groupPermissions">The permissions for the group</param>
        Task SetAdminGroupPermissionsAsync(GroupPermissions groupPermissions);

        /// <summary>
        /// Obtain Specialized Permissions for Workspace security accessible via the Manage Workspace Permissions screen on the UI.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to retrieve Specialized Permissions on.</param>
        /// <param name="group">The group ref</param>
        Task<GroupPermissions> GetWorkspaceGroupPermissionsAsync(int workspaceArtifactID, GroupRef group);

        /// <summary>
        /// Update Specialized Permissions for Workspace security accessible via the Manage Workspace Permissions screen on the UI.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to Update Specialized Permissions on.</param>
        /// <param name="groupPermissions">The group permissions.</param>
        Task SetWorkspaceGroupPermissionsAsync(int workspaceArtifactID, GroupPermissions groupPermissions);

        /// <summary>
        /// Obtain Specialized Permissions for Item security accessible via the Manage Item Permissions screen on the UI.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to retrieve the Specialized Permissions on.</param>
        /// <param name="artifactID">ArtifactID of the object to retrieve the Specialized Permissions on.</param>
        /// <param name="group">The group ref</param>
        Task<GroupPermissions> GetItemGroupPermissionsAsync(int workspaceArtifactID, int artifactID, GroupRef group);

        /// <summary>
        /// Update Specialized Permissions for Item security accessible via the Manage Item Permissions screen on the UI.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to Update Specialized Permissions object on.</param>
        /// <param name="groupPermissions">The group permissions.</param>
        Task SetItemGroupPermissionsAsync(int workspaceArtifactID, GroupPermissions groupPermissions);

        #endregion

        #region Get/Set ILS

        /// <summary>
        /// Gets the Item Level Security settings for an object.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace containing the object.</param>
        /// <param name="artifactID">ArtifactID of the object to retrieve the item level security settings for.</param>
        /// <returns>Item Level Security object.</returns>
        Task<ItemLevelSecurity> GetItemLevelSecurityAsync(int workspaceArtifactID, int artifactID);

        /// <summary>
        /// Gets the Item Level Security settings for multiple objects in a workspace.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace containing the objects.</param>
        /// <param name="artifactIDs">ArtifactIDs of objects to retrieve the item level security settings for.</param>
        /// <returns>Item Level Security collection.</returns>
        Task<Dictionary<int, ItemLevelSecurity>> GetItemLevelSecurityListAsync(int workspaceArtifactID, IEnumerable<int> artifactIDs);

        /// <summary>
        /// Updates the Item Level Security settings for an object.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace containing the object.</param>
        /// <param name="itemLevelSecurity">Item Level Security object.</param>
        Task SetItemLevelSecurityAsync(int workspaceArtifactID, ItemLevelSecurity itemLevelSecurity);

        #endregion

        #region Get Users

        /// <summary>
        /// Obtain the Users in an admin group.
        /// </summary>
        /// <param name="group">The group ref.</param>
        /// <returns>List of Users in the Admin Group.</returns>
        Task<List<Relativity.Services.User.UserRef>> GetAdminGroupUsersAsync(GroupRef group);

        /// <summary>
        /// Obtain the Users in a workspace group.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace containing the group.</param>
        /// <param name="group">The group ref.</param>
        /// <returns>List of Users in the workspace group.</returns>
        Task<List<Relativity.Services.User.UserRef>> GetWorkspaceGroupUsersAsync(int workspaceArtifactID, GroupRef group);

        /// <summary>
        /// Obtain the Users in an item group.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace containing the group.</param>
        /// <param name="artifactID">ArtifactID of the object containing the group.</param>
        /// <param name="group">The group ref.</param>
        /// <returns>List of Users in the item group.</returns>
        Task<List<Relativity.Services.User.UserRef>> GetItemGroupUsersAsync(int workspaceArtifactID, int artifactID, GroupRef group);

        #endregion

        #region Master Permission CRUD

        /// <summary>  
        /// Used to create a single instance of the Permission Service.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to retrieve Permissions data from.</param>
        /// <param name="permissionDTO">The new instance of the Permission DTO to be created.</param>
        /// <returns>Returns the ArtifactId of the newly created Permission.</returns>
        Task<int> CreateSingleAsync(int workspaceArtifactID, Permission permissionDTO);

        /// <summary>  
        /// Retrieve Permissions as specified in the Query.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to retrieve Permissions data from.</param>
        /// <param name="query">The Query that is to be used for locating the Permission(s).</param>
        /// <returns>Returns a queryResultSet containing the Permissions as specified in the Query.</returns>
        Task<PermissionQueryResultSet> QueryAsync(int workspaceArtifactID, Services.Query query);

        /// <summary>  
        /// Retrieve Permissions as specified in the Query.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to retrieve Permissions data from.</param>       
        /// <param name="query">The Query that is to be used for locating the Permission(s).</param>
        /// <param name="length">The number of results that the query will return in each batch as its result set.</param>
        /// <returns>Returns a queryResultSet containing the Permissions as specified in the Query.</returns>
        Task<PermissionQueryResultSet> QueryAsync(int workspaceArtifactID, Services.Query query, int length);

        /// <summary>
        /// Retrieves a subset of all Permissions based upon the query.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to retrieve Permissions data from.</param>
        /// <param name="queryToken">The query identifier.</param>
        /// <param name="start">The 1-based offset from which results are to be returned.</param>
        /// <param name="length">The number of results to be returned.</param>
        /// <returns>Returns a subset of all Permissions as specified in the query.</returns>
        Task<PermissionQueryResultSet> QuerySubsetAsync(int workspaceArtifactID, string queryToken, int start, int length);

        /// <summary>  
        /// Retrieves data for a single instance of the Permission DTO.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to retrieve the Permission data from.</param>
        /// <param name="permissionID">The ArtifactID of the Permission DTO to retrieve.</param>
        /// <returns>Returns a Permission DTO containing the retrieved data.</returns>
        Task<Permission> ReadSingleAsync(int workspaceArtifactID, int permissionID);

        /// <summary>  
        /// Deletes a single instance of the Permission DTO from the database.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to delete the Permission from.</param>
        /// <param name="permissionID">The Artifact ID of the Permission to delete.</param>
        Task DeleteSingleAsync(int workspaceArtifactID, int permissionID);

        /// <summary>  
        /// Used to update a single instance of a Permission DTO in the database.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the Workspace to update the Permission on.</param>
        /// <param name="permissionDTO">The Permission DTO that contains the values used to perform the update and any key field used to specify which instance to update.</param>
        Task UpdateSingleAsync(int workspaceArtifactID, Permission permissionDTO);

        #endregion

        #region Methods to determine what permissions are selected

        /// <summary>
        /// Returns the selection of Permissions corresponding to the specified PermissionRef objects in a workspace.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace containing the permissions.</param>
        /// <param name="permissions">The list of specific Permission references for which to retrieve selection values.</param>
        /// <returns>A list of Permissions</returns>
        Task<List<PermissionValue>> GetPermissionSelectedAsync(int workspaceArtifactID, List<PermissionRef> permissions);

        /// <summary>
        /// Returns the selection of Permissions corresponding to the specified PermissionRef objects in an object.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace containing the permissions.</param>
        /// <param name="artifactID">ArtifactID of the object containing the permissions.</param>
        /// <param name="permissions">The list of specific Permission references for which to retrieve selection values.</param>
        /// <returns>A list of Permissions</returns>
        Task<List<PermissionValue>> GetPermissionSelectedAsync(int workspaceArtifactID, List<PermissionRef> permissions, int artifactID);

        /// <summary>
        /// Returns the selection of Permissions corresponding to the specified PermissionRef objects for each of the specified objects.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace containing the permissions.</param>
        /// <param name="permissions">The list of specific Permission references for which to retrieve selection values.</param>
        /// <param name="artifactIDs">ArtifactIDs of the objects containing the permissions.</param>
        /// <returns>A dictionary keyed by object ArtifactID with values of a list of all selected Permissions for each object.</returns>
        Task<Dictionary<int, List<PermissionValue>>> GetPermissionSelectedListAsync(int workspaceArtifactID, List<PermissionRef> permissions, IEnumerable<int> artifactIDs);

        /// <summary>
        /// Returns the selection of Permissions corresponding to the specified PermissionRef objects for a group in a workspace.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace containing the permissions.</param>
        /// <param name="permissions">The list of specific Permission references for which to retrieve selection values.</param>
        /// <param name="group">The group ref.</param>
        /// <returns>A list of Permissions</returns>
        Task<List<PermissionValue>> GetPermissionSelectedForGroupAsync(int workspaceArtifactID, List<PermissionRef> permissions, GroupRef group);

        /// <summary>
        /// Returns the selection of Permissions corresponding to the specified PermissionRef objects for a group in an object.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace containing the permissions.</param>
        /// <param name="artifactID">ArtifactID of the object containing the permissions.</param>
        /// <param name="permissions">The list of specific Permission references for which to retrieve selection values.</param>
        /// <param name="group">The group ref.</param>
        /// <returns>A list of Permissions</returns>
        Task<List<PermissionValue>> GetPermissionSelectedForGroupAsync(int workspaceArtifactID, List<PermissionRef> permissions, GroupRef group, int artifactID);

        /// <summary>
        /// Changes the selection of Permissions corresponding to the specified PermissionValue objects for a group in a workspace.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace containing the permissions.</param>
        /// <param name="permissionValues">The list of specific Permissions for which to set selection values.</param>
        /// <param name="group">The group ref.</param>
        Task SetPermissionSelectedForGroupAsync(int workspaceArtifactID, List<PermissionValue> permissionValues, GroupRef group);

        /// <summary>
        /// Changes the selection of Permissions corresponding to the specified PermissionValue objects for a group in an object.
        /// </summary>
        /// <param name="workspaceArtifactID">ArtifactID of the workspace containing the permissions.</param>
        /// <param name="artifactID">ArtifactID of the object containing the permissions.</param>
        /// <param name="permissionValues">The list of specific Permissions for which to set selection values.</param>
        /// <param name="group">The group ref.</param>
        Task SetPermissionSelectedForGroupAsync(int workspaceArtifactID, List<PermissionValue> permissionValues, GroupRef group, int artifactID);

        #endregion
    }
}
