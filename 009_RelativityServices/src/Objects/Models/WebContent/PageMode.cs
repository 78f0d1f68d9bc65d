namespace Relativity.Services.Objects.Models.WebContent
{
    /// <summary>
    /// List of page modes currently supported by the UI
    /// </summary>
    public enum PageMode
    {
        /// <summary>
        /// Page mode is Unknown. Useful if you cannot otherwise determine the mode.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Filed is being viewed
        /// </summary>
        View = 1,
        /// <summary>
        /// Field is being edited or added (Add and Edit in UI code)
        /// </summary>
        Edit = 2,
        /// <summary>
        /// Field is being viewed in list presentation
        /// </summary>
        List = 3
    }
}
