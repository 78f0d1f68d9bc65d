namespace Relativity.Services.StaticObject
{
    using System;

    /// <summary>
	/// Represents a row to be sent to a WorkerManager Queue Static Object
	/// </summary>
    public class WorkerManagerQueueItem
	{
        /// <summary>
        /// Gets or sets the Id of this queue item, represented as a guid
        /// </summary>
        public string WorkerManagerQueueId { get; set; }

        /// <summary>
        /// Gets or sets the workspace Id that this queue item originated from
        /// </summary>
        public int? WorkspaceArtifactId { get; set; }

        /// <summary>
        /// Gets or sets the name of the workspace that this queue item originated from
        /// </summary>
        public string WorkspaceName { get; set; }

        /// <summary>
        /// Gets or sets the set artifact Id from this queue item
        /// </summary>
        public int? SetArtifactId { get; set; }

        /// <summary>
        /// Gets or sets the set type. Values include Imaging Set, Production, etc. Not to be confused with the job type
        /// </summary>
        public int SetArtifactTypeId { get; set; }

        /// <summary>
        /// Gets or sets the artifact Id of the data source that this set originated from
        /// </summary>
        public int? DataSourceArtifactId { get; set; }

        /// <summary>
        /// Gets or sets the name of the set in this queue
        /// </summary>
        public string SetName { get; set; }

        /// <summary>
        /// Gets or sets the name of the data source that this queue set originated from
        /// </summary>
        public string DataSourceName { get; set; }

        /// <summary>
        /// Gets or sets the kind of work that this set represents. This includes values like 'Imaging', 'Paper Producing', 'CD/DVD producing', etc.
        /// </summary>
        public string JobType { get; set; }

        /// <summary>
        /// Gets or sets the status of the set
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets a long representing the number of items to be processed in this queue set
        /// </summary>
        public long? DocumentsRemaining { get; set; }

        /// <summary>
        /// Gets or sets the Job Id that this queue item is attached to, or in the case of a workspace upgrade, is predicted to attatch to (after it is submitted)
        /// </summary>
        public long? JobId { get; set; }

        /// <summary>
        /// Gets or sets the priority of this queue item, represented by an integer
        /// </summary>
        public int? Priority { get; set; }

        /// <summary>
        /// Gets or sets the submitted date of this queue item
        /// </summary>
        public DateTime? SubmittedDate { get; set; }

        /// <summary>
        /// Gets or sets the user name of the user that submitted this set
        /// </summary>
        public string SubmittedBy { get; set; }

        /// <summary>
        /// Gets or sets a bool reporting if this queue item is paused or not
        /// </summary>
        public bool? IsPaused { get; set; }

        /// <summary>
        /// Gets or sets a value representing the time that this queue item was put into a paused state
        /// </summary>
        public DateTime? TimePaused { get; set; }

        /// <summary>
        /// Gets or sets a integer value representing the number of failed attempts that a queue set has tried to go through to complete work
        /// Should normally be zero
        /// </summary>
        public int? FailedAttempts { get; set; }

        /// <summary>
        /// Gets or sets a integer representing the data grid root folder id of the items being processed by this queue item
        /// </summary>
        public int? RootFolderId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the server name that the document processing data originated from
        /// in the case of items that are not server-based, such as a workspace upgrade, these values are null
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the server URL that this queue set is processing data on behalf of
        /// in the case of items that are not server-based, such as a workspace upgrade, these values are null
        /// </summary>
        public string ServerUrl { get; set; }

        /// <summary>
        /// Gets or sets a value reporting what server, represented via artifact id, that this queue set attached to
        /// in the case of items that are not server-based, such as a workspace upgrade, these values are null
        /// </summary>
        public int? ServerArtifactId { get; set; }

        /// <summary>
        /// Gets or sets a value representing the upgrade status of the workspace that this queue set relates to
        /// </summary>
        public int? WorkspaceUpgradeStatus { get; set; }
    }    
}
