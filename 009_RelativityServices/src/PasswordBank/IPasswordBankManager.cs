using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Relativity.Kepler.Services;

namespace Relativity.Services.PasswordBank
{
    /// <summary>
    /// Provides methods for retrieving and performing CRUD operations on Passwords Stored in the Password Bank.
    /// </summary>
    [WebService("PasswordBankManager")]
    [ServiceAudience(Audience.Private)]
    public interface IPasswordBankManager : IDisposable
    {
        /// <summary>
        /// Retrieves a list of Passwords from the Password Bank.
        /// </summary>
        /// <param name="workspaceArtifactId">The sourceWorkspace to retrieve the passwords from.</param>
        /// <returns>List of Passwords from the Password Bank.</returns>
        Task<List<string>> GetAllPasswordsAsync(int workspaceArtifactId);
    }
}
