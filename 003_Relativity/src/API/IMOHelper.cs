/*
 * Adds an authentication manager and an obsolete active case ID lookup to the shared, disposable
 * helper contract.
 */
using System;

namespace Relativity.API
{
    public interface IMOHelper: IHelper, IDisposable
    {
        /// <returns>GetAuthenticationManager</returns>
        IAuthenticationMgr GetAuthenticationManager();

        /// <returns>The caseID.</returns>
        [Obsolete("Replace with IServicesMgr.CreateProxy")]
        int GetActiveCaseID();
    }
}
