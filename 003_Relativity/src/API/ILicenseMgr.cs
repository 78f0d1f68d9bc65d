/*
 * Disposable contract returning a license of the requested type for an application GUID and
 * password.
 */
using System;

namespace Relativity.API
{
    public interface ILicenseMgr : IDisposable
    {
        T GetLicense<T>(Guid applicationGuid, string password) where T : LicenseInfoBase, new();
    }
}
