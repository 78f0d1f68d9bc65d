// Stands in for the platform's API helper library (Relativity.APIHelper): the workspace-user lookup contract.
using System.Security.Claims;
using Relativity.Authentication.Extensions;

namespace Relativity.APIHelper
{
	public static class WorkspaceUserIdHelper
	{
		public interface IWorkspaceUserIdHelper
		{
			int GetUserArtifactId();
		}

		/// <summary>For cookie sign-ins: the user artifact id the sign-in put on the current principal.</summary>
		public class AuthenticationIdWorkspaceUserIdHelper : IWorkspaceUserIdHelper
		{
			public int GetUserArtifactId()
			{
				return ClaimsLookUp.UserArtifactID(ClaimsPrincipal.Current.Claims);
			}
		}
	}
}
