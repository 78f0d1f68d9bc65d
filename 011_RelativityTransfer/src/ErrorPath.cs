namespace Relativity.Transfer
{
    /// <summary>
    /// The error path.
    /// </summary>
    public class ErrorPath
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorPath"/> class.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="reason">
        /// The reason.
        /// </param>
        public ErrorPath(string path, string reason)
        {
            // Both values are stored as given, with no check for null or empty.
            this.Path = path;
            this.Reason = reason;
        }

        /// <summary>
        ///     Gets or sets the error path.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        ///     Gets or sets the reason why the path failed
        /// </summary>
        public string Reason { get; set; }
    }
}
