/*
 * Extends the shared, disposable helper contract with an authentication manager and an obsolete
 * active case ID lookup.
 */
using System;

namespace Relativity.API
{
    public interface IEHHelper: IHelper, IDisposable
    {
        /// <returns>GetAuthenticationManager </returns>
        IAuthenticationMgr GetAuthenticationManager();

        /// <returns>The caseID.</returns>
        [Obsolete("Replace with IServicesMgr.CreateProxy")]
        int GetActiveCaseID();
    }

}
