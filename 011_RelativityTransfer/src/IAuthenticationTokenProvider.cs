namespace Relativity.Transfer
{
	/// <summary>
	/// Defines the contract for generating authentication tokens.
	/// </summary>
	public interface IAuthenticationTokenProvider
	{
		/// <summary>
		/// Generates an authentication token.
		/// </summary>
		/// <returns>The generated token.</returns>
		string GenerateToken();
	}
}
