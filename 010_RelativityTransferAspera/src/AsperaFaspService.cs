namespace Relativity.Transfer.Aspera
{
	using System;
	using System.Globalization;
	using System.Text;

	/// <summary>
	/// Helpers of the FASP sessions the client runs.
	/// </summary>
	internal static class AsperaFaspService
	{
		/// <summary>
		/// Encodes the cookie ascp passes to the server with a session (ASPERA_SCP_COOKIE): the name and the session id, base64 encoded.
		/// </summary>
		/// <param name="name">The name of the client or check that runs the session.</param>
		/// <param name="sessionId">The session identifier.</param>
		/// <returns>The encoded cookie.</returns>
		public static string EncodeCookieString(string name, Guid sessionId)
		{
			string cookie = string.Format(CultureInfo.InvariantCulture, "{0}:{1}", name, sessionId);
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cookie));
		}
	}
}
