namespace Relativity.CustomPages
{
    /// <summary>
    /// What the request says about itself.
    /// </summary>
    public interface IRequestInfoProvider
    {
        /// <returns>The workspace named by the request's WorkspaceId header, or 0.</returns>
        int WorkspaceIdFromHeader();
    }
}
