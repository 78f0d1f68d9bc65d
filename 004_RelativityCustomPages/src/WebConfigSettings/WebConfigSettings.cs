/*
 * Reads custom page settings from appSettings on every access, without caching, and logs instead
 * of throwing when reading fails. RequestModule uses the GUID for logging; AuthenticationManager
 * uses the override flag.
 */
using System;
using System.Configuration;
using Relativity.Logging;

namespace Relativity.CustomPages.WebConfigSettings
{
    internal class WebConfigSettings : IWebConfigSettings
    {
        private const string _APPLICATION_GUID_ERROR = "Unable to find/parse application GUID.";
        private const string _OVERRIDE_AUTHENTICATION_SETTING_ERROR = "Unable to find/parse OverrideAuthentication";
        private const string _OVERRIDE_AUTHENTICATION_IDENTIFIER = "OverrideAuthentication";
        private readonly ILog _logger = Log.Logger.ForContext<WebConfigSettings>();     

        public string ApplicationGuid
        {
            get
            {
                // Returns null when the key is absent, since the AppSettings indexer gives null;
                // the empty string remains only if reading throws.
                string applicationGuid = string.Empty;
                try
                {
                    applicationGuid = ConfigurationManager.AppSettings["ApplicationGuid"];
                }
                catch (Exception ex)
                {
                    _logger.LogDebug(ex, _APPLICATION_GUID_ERROR);
                }
                return applicationGuid;
            }
        }

        public bool OverrideAuthentication
        {
            get
            {
                bool overrideAuth = false;
                try
                {
                    // TryParse ignores case, so "TRUE" gives true; a missing key or a value such
                    // as "yes" leaves false, which keeps authentication on.
                    Boolean.TryParse(ConfigurationManager.AppSettings[_OVERRIDE_AUTHENTICATION_IDENTIFIER], out overrideAuth);
                }
                catch (Exception ex)
                {
                    _logger.LogDebug(ex, _OVERRIDE_AUTHENTICATION_SETTING_ERROR);
                }
                return overrideAuth;
            }
        }
    }
}
