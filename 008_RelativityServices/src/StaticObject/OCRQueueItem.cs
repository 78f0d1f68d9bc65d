using System;

namespace Relativity.Services.StaticObject
{
    /// <summary>
    /// A representation of a row to appear in the OCR Queue window.
    /// </summary>
    public class OCRQueueItem
    {
        /// <summary>
        /// The ID of the item on the queue.
        /// </summary>
        public int SetQueueID { get; set; }

        /// <summary>
        /// The artifact ID of the workspace.
        /// </summary>
        public int WorkspaceArtifactId { get; set; }

        /// <summary>
        /// The name of the workspace.
        /// </summary>
        public string WorkspaceName { get; set; }

        /// <summary>
        /// The artifact ID of the OCR set.
        /// </summary>
        public int SetArtifactID { get; set; }

        /// <summary>
        /// The artifact type ID of the OCR set.
        /// </summary>
        public int SetArtifactTypeId { get; set; }

        /// <summary>
        /// The priority of the OCR set.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// The submission date of the OCR set.
        /// </summary>
        public DateTime SubmittedDate { get; set; }

        /// <summary>
        /// The name of the OCR set.
        /// </summary>
        public string OCRSetName { get; set; }

        /// <summary>
        /// The most recent known status of the OCR set.
        /// </summary>
        public string Status { get; set; }
    }
}
