/*
 * Declares an internal Kepler web service for per-user login profiles: reading and saving them,
 * setting passwords, and sending invitations singly or in bulk.
 */
namespace Relativity.Services.Security
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using Relativity.Kepler.Services;
	using Relativity.Services.Security.Models;

	[WebService(@"Login Profile Manager")]
	[ServiceAudience(Audience.Internal)]
	public interface ILoginProfileManager : IDisposable
	{
		Task<LoginProfile> GetLoginProfileAsync(int userId);

		Task SaveLoginProfileAsync(LoginProfile profile);

		Task SetPasswordAsync(int userId, string password);

		Task SendInvitationAsync(int userId);

		/// <summary>
		/// Bulk calls take a sequence of user IDs and return a BulkInvitationResponse.
		/// </summary>
		Task<BulkInvitationResponse> SendBulkInvitationAsync(IEnumerable<int> userIdList);

		Task<BulkInvitationResponse> VerifyBulkInvitationAsync(IEnumerable<int> userIdList);
	}
}
