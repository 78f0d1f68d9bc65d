/*
 * Extends the shared helper contract with an authentication manager and an obsolete active case ID
 * lookup.
 */
using System;

namespace Relativity.API
{
    public interface ISEHHelper: IHelper, IDisposable
    {
        IAuthenticationMgr GetAuthenticationManager();

        /// <returns>The caseID.</returns>
        [Obsolete("Replace with IServicesMgr.CreateProxy")]
        int GetActiveCaseID();
    }
}
