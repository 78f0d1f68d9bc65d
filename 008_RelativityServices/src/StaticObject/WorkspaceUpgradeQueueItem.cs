namespace Relativity.Services.StaticObject
{
    /// <summary>
    /// A data container representing a row in the workspace upgrade queue.
    /// </summary>
    public class WorkspaceUpgradeQueueItem
    { 
        /// <summary>
        /// The workspace's artifact ID.
        /// </summary>
        public int WorkspaceArtifactID { get; set; }

        /// <summary>
        /// The workspace name.
        /// </summary>
        public string WorkspaceName { get; set; }

        /// <summary>
        /// The upgrade status ID of the workspace.
        /// </summary>
        public int UpgradeStatusID { get; set; }

        /// <summary>
        /// The upgrade status name of the workspace.
        /// </summary>
        public string UpgradeStatusName { get; set; }

        /// <summary>
        /// The priority of the workspace upgrade.
        /// </summary>
        public string Priority { get; set; }

        /// <summary>
        /// The order of the workspace upgrade within the queue.
        /// </summary>
        public int? Order { get; set; }

        /// <summary>
        /// The workspace status.
        /// </summary>
        public string WorkspaceStatus { get; set; }

        /// <summary>
        /// The current Relativity version.
        /// </summary>
        public string CurrentRelativityVersion { get; set; }

        /// <summary>
        /// The upgrade status of the store, if applicable.
        /// </summary>
        public int? StoreUpgradeStatusID { get; set; }

        /// <summary>
        /// The upgrade status of the store, if applicable.
        /// </summary>
        public string StoreUpgradeStatusName { get; set; }

        /// <summary>
        /// The store error id, if applicable.
        /// </summary>
        public int? StoreErrorID { get; set; }

        /// <summary>
        /// The current store version, if applicable.
        /// </summary>
        public string CurrentStoreVersion { get; set; }

        /// <summary>
        /// The artifact ID of the workspace's data grid root folder.
        /// </summary>
        public int RootFolderID { get; set; }

        /// <summary>
        /// The upgrade error message ID is applicable.
        /// </summary>
        public int? ErrorID { get; set; }

        /// <summary>
        /// The amount of tasks completed during upgrade.
        /// </summary>
        public int? DoneCount { get; set; }

        /// <summary>
        /// The amount of tasks that need to be completed during upgrade.
        /// </summary>
        public int? ToDoCount { get; set; }

        /// <summary>
        /// Indicates the percentage of the UpgradeStatusProgressType computed.
        ///  Possible values:
        ///    QueuePriorityNumber - Appears to be independent of the queue, but it is good idea to have it in the output.
        ///    QueueOrderRelativePosition - Gives percentage of the workspace in queue according to ordinal of its order related to the items in queue. Zero value means that the item with the highest ordinal in queue is being processed.
        ///    UpgradeScriptProcessing - Indicates what percentage of number of executed upgrade scripts is currently being processed.
        ///    UpgradeScriptCompleted - Gives percentage of already executed upgrade scripts.
        /// </summary>
        public int UpgradeStatusProgress { get; set; }

        /// <summary>
        /// Specifies how the UpgradeStatusProgress was computed.  Possible values:
        ///   QueuePriorityNumber - Appears to be independent of the queue, but it is good idea to have it in the output.
        ///   QueueOrderRelativePosition - Gives percentage of the workspace in queue according to ordinal of its order related to the items in queue. Zero value means that the item with the highest ordinal in queue is being processed.
        ///   UpgradeScriptProcessing - Indicates what percentage of number of executed upgrade scripts is currently being processed.
        ///   UpgradeScriptCompleted - Gives percentage of already executed upgrade scripts.
        ///</summary>
        public WorkspaceUpgradeQueueProgressType UpgradeStatusProgressType { get; set; }

        /// <summary>
        /// Indicates the percentage of the StoreUpgradeStatusProgressType computed.
        /// Possible values: 
        ///   UnknownData - For cases when the task is still in queue, but the item is not data grid.
        ///   StoreUpgradesCompleted - Percentage of already done store upgrades.
        ///   UpgradeScriptProcessing - Indicates what percentage of number of executed upgrade scripts is currently being processed.
        ///   UpgradeScriptCompleted - Gives percentage of already executed upgrade scripts.
        ///   DataGridDisabled - To tell the client that data grid is disabled.
        /// </summary>
        public int StoreUpgradeStatusProgress { get; set; }

        /// <summary>
        /// Specifies how the StoreUpgradeStatusProgress was computed. Possible values:
        ///   UnknownData - For cases when the task is still in queue, but the item is not data grid.
        ///   StoreUpgradesCompleted - Percentage of already done store upgrades.
        ///   UpgradeScriptProcessing - Indicates what percentage of number of executed upgrade scripts is currently being processed.
        ///   UpgradeScriptCompleted - Gives percentage of already executed upgrade scripts.
        ///   DataGridDisabled - To tell the client that data grid is disabled.
        /// </summary>
        public WorkspaceUpgradeQueueProgressType StoreUpgradeStatusProgressType { get; set; }

    }
}
