using System;

namespace Relativity.API
{
	/// <summary>
	/// Helper given to agents.
	/// </summary>
	public interface IAgentHelper : IHelper, IDisposable
	{
		IAuthenticationMgr GetAuthenticationManager();
	}
}
