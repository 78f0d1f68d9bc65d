using System;

namespace Relativity.Services.StaticObject
{
    /// <summary>
    /// A item representing an item in the user status window.
    /// </summary>
    public class UserStatusListItem
    {
        /// <summary>
        /// The ID of the user.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// The logged in name of the user.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The email address of the user.
        /// </summary>
        public string EmailAddress { get; set; }

        /// <summary>
        /// The current case of that user.
        /// </summary>
        public string CurrentCase { get; set; }

        /// <summary>
        /// The RelativityWeb client being used.
        /// </summary>
        public string ClientName { get; set; }

        /// <summary>
        /// The web server that the request originated from.
        /// </summary>
        public string WebServer { get; set; }

        /// <summary>
        /// The time from the web client that the user was last known to be active.
        /// </summary>
        public DateTime LastUpdateDateTime { get; set; }

        /// <summary>
        /// The session token from Kepler (NOT Relativity).
        /// </summary>
        public string SessionToken { get; set; }

        /// <summary>
        /// Message pertaining to this row of data (e.g. inactivity time).
        /// </summary>
        public string Message { get; set; }
    }
}
