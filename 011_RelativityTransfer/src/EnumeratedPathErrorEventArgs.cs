namespace Relativity.Transfer
{
    using System;

    /// <summary>
    /// Provides data for the <see cref="EnumeratedPathsTransferContext.PathEnumerationError"/> event.
    /// </summary>
    public class EnumeratedPathErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EnumeratedPathErrorEventArgs"/> class.
        /// </summary>
        /// <param name="path">
        /// The path in error.
        /// </param>
        /// <param name="error">
        /// The error encountered at the path.
        /// </param>
        public EnumeratedPathErrorEventArgs(string path, Exception error)
        {
            // Both arguments are stored as given with no null check, so handlers may receive a
            // null Path or Error.
            this.Path = path;
            this.Error = error;
        }

        /// <summary>
        /// Gets the error encountered at the path.
        /// </summary>
        public Exception Error { get; }

        /// <summary>
        /// Gets the path in error.
        /// </summary>
        public string Path { get; }
    }
}
