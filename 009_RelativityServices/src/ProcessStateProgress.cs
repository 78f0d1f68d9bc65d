namespace Relativity.Services
{
    /// <summary>
    /// Represents progress on process state.
    /// </summary>
    public class ProcessStateProgress
    {
        /// <summary>
        /// Gets or sets total count.
        /// </summary>
        public int TotalCount { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessStateProgress"/> class.
        /// </summary>
        public ProcessStateProgress() 
        {
        }
    }
}
