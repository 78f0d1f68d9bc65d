namespace Relativity.CustomPages.WebConfigSettings
{
    /// <summary>
    /// The custom page's settings from its web.config appSettings.
    /// </summary>
    public interface IWebConfigSettings
    {
        string ApplicationGuid { get; }

        bool OverrideAuthentication { get; }
    }
}
