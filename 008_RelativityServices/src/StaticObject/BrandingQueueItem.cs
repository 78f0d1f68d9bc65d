using System;

namespace Relativity.Services.StaticObject
{
    /// <summary>
    /// This data container represents a row in the branding queue.
    /// </summary>
    public class BrandingQueueItem
    {
        /// <summary>
        /// The set queue ID.
        /// </summary>
        public int SetQueueID { get; set; }

        /// <summary>
        /// The production id.
        /// </summary>
        public string ProductionJobID { get; set; }

        /// <summary>
        /// The name of the production
        /// </summary>
        public string ProductionName { get; set; }

        /// <summary>
        /// The case ID of the production.
        /// </summary>
        public int CaseArtifactID { get; set; }

        /// <summary>
        /// The name of the case of the production.
        /// </summary>
        public string CaseName { get; set; }

        /// <summary>
        /// The set ID.
        /// </summary>
        public int SetArtifactID { get; set; }

        /// <summary>
        /// The status of the item.
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// The priority of the item.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// The number of images remaining to be processed.
        /// </summary>
        public Int32? ImagesRemaining { get; set; }

        /// <summary>
        /// The date the item was submitted.
        /// </summary>
        public DateTime SubmittedDate { get; set; }

        /// <summary>
        /// The submittor.
        /// </summary>
        public string SubmittedBy { get; set; }

        /// <summary>
        /// The data grid ID.
        /// </summary>
        public int RootFolderID { get; set; }

        /// <summary>
        /// The Upgrade status.
        /// </summary>
        public int WorkspaceUpgradeStatus { get; set; }
    }
}
