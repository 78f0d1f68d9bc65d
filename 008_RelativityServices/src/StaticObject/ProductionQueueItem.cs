namespace Relativity.Services.StaticObject
{
    using System;

    /// <summary>
    /// A data container formatting each item as shown on a queue display for a production.
    /// These values can currently change in the event of certain operations due to this boll
    /// being a present representation of a (re-sendable) SQL query.
    /// </summary>
    public class ProductionQueueItem
    {
        /// <summary>
        /// The id of the production.
        /// </summary>
        public string ProductionJobID { get; set; }

        /// <summary>
        /// The name of the production.
        /// </summary>
        public string ProductionName { get; set; }

        /// <summary>
        /// The case ID of the production.
        /// </summary>
        public int WorkspaceArtifactID { get; set; }

        /// <summary>
        /// The name of the case of the production.
        /// </summary>
        public string CaseName { get; set; }

        /// <summary>
        /// The artifact ID of the associated set.
        /// </summary>
        public int SetArtifactID { get; set; }

        /// <summary>
        /// The status of the queue item.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// The type name of the queued job.
        /// </summary>
        public string JobTypeName { get; set; }

        /// <summary>
        /// The priority of the queue item.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// The submission date of the queue item.
        /// </summary>
        public DateTime SubmittedDate { get; set; }

        /// <summary>
        /// The submittor of the queue item.
        /// </summary>
        public string SubmittedBy { get; set; }

        /// <summary>
        /// The artifact ID of the grid root folder.
        /// </summary>
        public int RootFolderID { get; set; }

        /// <summary>
        /// The upgrade status of the Workspace.
        /// </summary>
        public int WorkspaceUpgradeStatus { get; set; }

        /// <summary>
        /// The ID of the item on the set queue.
        /// </summary>
        public int SetQueueID { get; set; }
    }
}
