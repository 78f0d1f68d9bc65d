namespace Relativity.Transfer.Http
{
    /// <summary>
    /// Represents Relativity Web API export types.
    /// </summary>
    //** DO NOT CHANGE THE ORDER OF THE ENUM VALUES **//
    public enum ExportType
    {
        /// <summary>
        /// The fulltext.
        /// </summary>
        FullText,

        /// <summary>
        /// The longtext.
        /// </summary>
        LongTextFieldArtifact,

        /// <summary>
        /// The file.
        /// </summary>
        FileFieldArtifact,

        /// <summary>
        /// The native file.
        /// </summary>
        NativeFile,
        
        /// <summary>
        /// The unknown file type
        /// </summary>
        Unknown
    }
}
