using Relativity.Kepler.Services;

namespace Relativity.Services.User
{
    /// <summary>
    /// The WorkspaceUserData class represents properties about the user logged in and other users that are in a Workspace.
    /// </summary>
    public class WorkspaceUserData
    {
        /// <summary>
        /// The LoggedInUserID represents the user id for the logged in user
        /// </summary>        
        public int LoggedInUserID { get; set; }

        /// <summary>
        /// The ActiveUsers list represents the list of all users logged into a workspace
        /// </summary>        
        public UserRef[] ActiveUsers { get; set; }
    }
}
