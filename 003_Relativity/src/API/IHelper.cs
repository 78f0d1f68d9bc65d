using System;

namespace Relativity.API
{
    /// <summary>
    /// Base helper that every helper contract extends, and it must be disposed after use.
    /// </summary>
    public interface IHelper: IDisposable
    {
        /// <param name="caseID">The caseID for which a connection is desired.</param>
        /// <returns>The app dbContext</returns>
        IDBContext GetDBContext(int caseID);		
        
		/// <returns>The Services Manager.</returns>
		IServicesMgr GetServicesManager();

		/// <returns>The URL Helper.</returns>
		IUrlHelper GetUrlHelper();

		/// <summary>
		/// Each logger it creates writes through the platform's logging.
		/// </summary>
		ILogFactory GetLoggerFactory();

		/// <returns>The RESOURCE database name properly prepended with the registered instance and end tick.</returns>
		[Obsolete("Replace with method that takes an IDBContext argument.")]
		string ResourceDBPrepend();

        /// <summary>
        /// Preferred over the obsolete overload because the prefix is built from the database
        /// context that is passed in.
        /// </summary>
        string ResourceDBPrepend(IDBContext context);

        /// <summary>
        /// Gets the database prepend without the database name.
        /// </summary>
        /// <remarks>This method should be used when composing queries against a schemaless database which acts as an 
        /// intermediate data storage pool. Queries must be translated to schema qualied when put onto the databse.</remarks>
        string GetSchemalessResourceDataBasePrepend(IDBContext context);

        /// <summary>
        /// Gets the guid associated with the given workspace and artifact IDs
        /// </summary>
        /// <param name="workspaceID">Workspace artifact ID.</param>
        /// <param name="artifactID">Artifact ID.</param>
        /// <returns>The guid of the artifact.</returns>
        /// <exception cref="ArgumentException">Thrown when the given workspace and artifact IDs are invalid.</exception>
	    [Obsolete("Instantiate relativity.Services.ObjectManager directly instead.")]
        Guid GetGuid(int workspaceID, int artifactID);
    }
}
