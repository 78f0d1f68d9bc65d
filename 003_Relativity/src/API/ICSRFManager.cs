namespace Relativity.API
{
	/// <summary>
	/// Anti-forgery check of a custom page request: the token sent in a header must match the one held in a cookie.
	/// </summary>
	public interface ICSRFManager
	{
		string CSRFToken { get; }

		string CSRFHeaderName { get; }

		void CheckCSRF();

		void CheckAgainstCSRF(string csrf);
	}
}
