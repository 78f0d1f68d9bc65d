// Stands in for the platform's sign-in framework (Relativity.Authentication.*): tokens issued at sign-in are kept, hashed, in the instance database.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using kCura.Data.RowDataGateway;
using Relativity.Authentication.Models;
using Relativity.Authentication.Options;

namespace Relativity.Authentication.Models
{
	/// <summary>Claim types the sign-in puts on an identity.</summary>
	public static class ClaimTypeNames
	{
		public const string UserArtifactID = "UserArtifactID";
		public const string PreviewUserID = "PreviewUserID";
	}
}

namespace Relativity.Authentication.Extensions
{
	public static class RelativityBearerTokenAuthentication
	{
		public const string AuthenticationType = "Bearer";
	}

	public static class ClaimsLookUp
	{
		/// <summary>The signed-in user's artifact id, 0 when the claims carry none.</summary>
		public static int UserArtifactID(IEnumerable<Claim> claims) { return Find(claims, ClaimTypeNames.UserArtifactID); }

		/// <summary>The previewed user's artifact id, 0 when the user previews no one.</summary>
		public static int PreviewUserID(IEnumerable<Claim> claims) { return Find(claims, ClaimTypeNames.PreviewUserID); }

		private static int Find(IEnumerable<Claim> claims, string type)
		{
			int value;
			var claim = claims == null ? null : claims.FirstOrDefault(c => c.Type == type);
			return claim != null && int.TryParse(claim.Value, out value) ? value : 0;
		}
	}
}

namespace Relativity.Authentication.Options
{
	/// <summary>The list of signed-in users: a user is listed while a sign-in token of theirs is kept in edds.eddsdbo.AuthenticationToken.</summary>
	public class DatabaseAuthenticationListManager
	{
		internal const string TokenTable = "eddsdbo.AuthenticationToken";

		public virtual bool IsListed(int userArtifactId)
		{
			var context = new Context();
			try
			{
				return context.ExecuteSqlStatementAsScalar<int>("SELECT COUNT(*) FROM " + TokenTable + " WHERE UserID = @userId",
					new[] { new SqlParameter("@userId", userArtifactId) }) > 0;
			}
			finally
			{
				context.ReleaseConnection();
			}
		}

		/// <summary>The user a raw token was issued to (tokens are kept as the upper-case hex SHA-1 of their UTF-16 bytes), 0 when unknown.</summary>
		internal static int UserOfToken(string token)
		{
			if (string.IsNullOrEmpty(token))
			{
				return 0;
			}
			string hash;
			using (var sha1 = SHA1.Create())
			{
				hash = BitConverter.ToString(sha1.ComputeHash(Encoding.Unicode.GetBytes(token))).Replace("-", "");
			}
			var context = new Context();
			try
			{
				return context.ExecuteSqlStatementAsScalar<int>("SELECT UserID FROM " + TokenTable + " WHERE Token = @token",
					new[] { new SqlParameter("@token", hash) });
			}
			finally
			{
				context.ReleaseConnection();
			}
		}

		internal static List<Claim> ClaimsOf(int userArtifactId)
		{
			return new List<Claim> { new Claim(ClaimTypeNames.UserArtifactID, userArtifactId.ToString()) };
		}
	}
}

namespace Relativity.Authentication.Utility
{
	public interface ICookieHelper
	{
		List<Claim> GetClaimsFromCookie(string cookieValue);
	}

	/// <summary>The sign-in cookie holds a sign-in token; an unknown token gives no claims.</summary>
	public class CookieHelper : ICookieHelper
	{
		public List<Claim> GetClaimsFromCookie(string cookieValue)
		{
			int userId = DatabaseAuthenticationListManager.UserOfToken(cookieValue);
			return userId == 0 ? new List<Claim>() : DatabaseAuthenticationListManager.ClaimsOf(userId);
		}
	}

	public interface ITokenHelper
	{
		bool ValidateToken(string token);
		List<Claim> ParseToken(string token);
	}

	public class TokenHelper : ITokenHelper
	{
		public static TokenHelper Instance { get; } = new TokenHelper();

		public bool ValidateToken(string token)
		{
			return DatabaseAuthenticationListManager.UserOfToken(token) != 0;
		}

		public List<Claim> ParseToken(string token)
		{
			return DatabaseAuthenticationListManager.ClaimsOf(DatabaseAuthenticationListManager.UserOfToken(token));
		}
	}

	public interface IRequestHelper
	{
		bool ClaimsAreValid(ClaimsPrincipal principal);
		void SetErrorResponse(HttpContextBase httpContext);
	}

	public class RequestHelper : IRequestHelper
	{
		private readonly DatabaseAuthenticationListManager _listManager;

		public RequestHelper(DatabaseAuthenticationListManager listManager)
		{
			_listManager = listManager;
		}

		/// <summary>Valid when the claims name a user who is still signed in.</summary>
		public bool ClaimsAreValid(ClaimsPrincipal principal)
		{
			int userId = Extensions.ClaimsLookUp.UserArtifactID(principal.Claims);
			return userId != 0 && _listManager.IsListed(userId);
		}

		/// <summary>Ends the request with 401 Unauthorized.</summary>
		public void SetErrorResponse(HttpContextBase httpContext)
		{
			httpContext.Response.StatusCode = 401;
			httpContext.Response.SuppressContent = true;
			if (httpContext.ApplicationInstance != null)
			{
				httpContext.ApplicationInstance.CompleteRequest();
			}
		}
	}
}

namespace Relativity.Authentication.Initializers
{
	public static class IISInitializer
	{
		/// <summary>Nothing to set up for the stand-in's sign-in (the name keeps the callers' spelling).</summary>
		public static void Intialize()
		{
		}
	}
}
