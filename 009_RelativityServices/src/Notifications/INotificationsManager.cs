using Relativity.Kepler.Services;
using System.Threading.Tasks;

namespace Relativity.Services.Notifications
{
    using DataContracts.DTOs;

    /// <summary>
    /// Facilitates managing of notifications that appear in the Relativity UI for all users.
    /// </summary>
    [WebService("Notifications")]
    [ServiceAudience(Audience.Private)]
    public interface INotificationsManager : System.IDisposable
    {
        /// <summary>
        /// Gets current Message of the Day.
        /// </summary>
        /// <returns>MOTD Object</returns>
        Task<MOTDRef> ReadMOTDAsync();

        /// <summary>
        /// Updates Message of the Day.
        /// </summary>
        /// <param name="motd">MOTD Object</param>
        Task UpdateMOTDAsync(MOTDRef motd);
    }
}
