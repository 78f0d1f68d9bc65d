using System;

namespace Relativity.API.Managers
{
    /// <summary>
    /// Both overloads are obsolete because sendNotification is ignored, so no notification is sent
    /// whatever value is passed. Each overload returns an int.
    /// </summary>
    internal interface ICreateError
    {
        /// <param name="caseArtifactId">The artifactID of the current case that the helper is bound to. </param>
        /// <param name="source">The name of the call that is the origin of the exception. </param>
        /// <param name="sendNotification">A Boolean indicating whether to send a notification to the administrator. </param>
        [Obsolete("Sending notifications is no longer supported. This method will not send any notifications.")]
        int CreateError(Exception ex, Int32 caseArtifactId, string source, bool sendNotification);

        /// <param name="fullError">The string containing the full stack trace of the exception.</param>
        /// <param name="message">The string containing the message or the type of the exception.</param>
        /// <param name="caseArtifactId">The artifactID of the current case that the helper is bound to.</param>
        /// <param name="source">The name of the call that is the origin of the exception.</param>
        /// <param name="sendNotification">A Boolean indicating whether to send a notification to the administrator.</param>
        [Obsolete("Sending notifications is no longer supported. This method will not send any notifications.")]
        int CreateError(string fullError, string message, Int32 caseArtifactId, string source, bool sendNotification);
    }
}
