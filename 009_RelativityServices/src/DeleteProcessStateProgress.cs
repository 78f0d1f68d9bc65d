namespace Relativity.Services
{
    /// <summary>
    /// Represents progress on delete request state.
    /// </summary>
    public class DeleteProcessStateProgress
    {
        /// <summary>
        /// Gets or sets operations completed.
        /// </summary>
        public int OperationsCompleted { get; set; }

        /// <summary>
        /// Gets or sets total operations.
        /// </summary>
        public int TotalOperations { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteProcessStateProgress"/> class.
        /// </summary>
        public DeleteProcessStateProgress()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteProcessStateProgress"/> class.
        /// </summary>
        /// <param name="totalOperations">The total operations.</param>
        /// <param name="operationsCompleted">The operations completed.</param>
        public DeleteProcessStateProgress(int totalOperations, int operationsCompleted)
        {
            // Values are stored as given, with no range or ordering check. Note the argument order
            // is total first, then completed.
            this.TotalOperations = totalOperations;
            this.OperationsCompleted = operationsCompleted;
        }
    }
}
