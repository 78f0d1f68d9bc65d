/*
 * Extends the shared helper contract with only an authentication manager, and no case ID lookup.
 */
using System;

namespace Relativity.API
{
    public interface IServiceHelper : IHelper, IDisposable
    {
        IAuthenticationMgr GetAuthenticationManager();
    }
}
