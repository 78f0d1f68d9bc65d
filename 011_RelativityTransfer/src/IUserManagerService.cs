namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Signs in to the platform's web services and holds the distributed token.
	/// </summary>
	public interface IUserManagerService : IDisposable
	{
		string DistributedToken { get; }

		void Login();
	}
}
