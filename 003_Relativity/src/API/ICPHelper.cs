using System;

namespace Relativity.API
{
	/// <summary>
	/// Helper given to custom pages, bound to the request it was made for.
	/// </summary>
	public interface ICPHelper : IHelper, IDisposable
	{
		/// <returns>The workspace of the request, or -1 when there is none.</returns>
		int GetActiveCaseID();

		IAuthenticationMgr GetAuthenticationManager();

		ICSRFManager GetCSRFManager();
	}
}
