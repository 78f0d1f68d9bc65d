namespace Relativity.API
{
    /// <summary>
    /// Provides information associated with a User.
    /// </summary>
    public interface IUserInfo
    {    
        /// <summary>
        /// Gets the User ArtifactId in the Current Workspace.
        /// </summary>
        int WorkspaceUserArtifactID { get; }
        
        /// <summary>
        /// Gets the User ArtifactId. This call does not correspond to a workspace user. Instead, it corresponds to the admin Relativity user.
        /// </summary>
        int ArtifactID { get; }
        
        /// <summary>
        /// Gets the user's first name. More to the point, this is the name that will be shown in all instances.
        /// That is, if John Doe is married and adds a name to his profile, this name will not be displayed at all.
        /// Instead, only this name is displayed.
        /// </summary>
        string FirstName { get; }
        
        /// <summary>
        /// Gets the last name of the user. More to the point, this is the name that will be shown in all instances.
        /// That is, if John Doe is married and adds a name to his profile, this name will not be displayed at all.
        /// Instead, only this name is displayed.
        /// </summary>
        string LastName { get; }
        
        /// <summary>
        /// Gets the full name of the user. More to the point, this is the name that will be shown in all instances.
        /// That is, if John Doe is married and adds a name to his profile, this name will not be displayed at all.
        /// Instead, only this name is displayed.
        /// </summary>
        string FullName { get; }
        
        /// <summary>
        /// Gets the user's email.
        /// </summary>
        string EmailAddress { get; }

        /// <summary>
        /// Gets the ArtifactId of the corresponding WorkspaceUser profile if being executed in the Workspace context. If not being
        /// executed in the Workspace context, this will return 0.
        /// </summary>
        int AuditWorkspaceUserArtifactID { get; }
        
        /// <summary>
        /// Gets the ArtifactId of the corresponding Information Workspace admin account of the FullName user.
        /// </summary>
        int AuditArtifactID { get; }
    }
}
