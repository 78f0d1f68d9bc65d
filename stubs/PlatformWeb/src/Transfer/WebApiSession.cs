// Stands in for the platform's web service sessions: the sign-in cookie RelativityAuth and distributed tokens, kept hashed in the instance database.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Services.Protocols;
using PlatformApi;

namespace PlatformWeb.Transfer
{
    public static class WebApiSession
    {
        public const string CookieName = "RelativityAuth";

        /// <summary>A new token of the type for the user (kept as the sign-in page keeps them: the upper-case hex SHA-1 of its UTF-16 bytes).</summary>
        public static string Issue(int userId, string type)
        {
            string token = Guid.NewGuid().ToString();
            using (var c = Pg.Open(Pg.InstanceDatabase))
                Pg.Execute(c, "insert into eddsdbo.AuthenticationToken (Token, UserID, CreatedOn, Type) values (@p0, @p1, now() at time zone 'utc', @p2)", Hash(token), userId, type);
            return token;
        }

        public static int UserId(string emailAddress)
        {
            using (var c = Pg.Open(Pg.InstanceDatabase))
                return (int)Pg.Scalar(c, "select artifactid from eddsdbo.\"user\" where emailaddress = @p0", emailAddress);
        }

        /// <summary>The user holding the token of the type, or null.</summary>
        public static int? UserOf(string token, string type)
        {
            if (string.IsNullOrEmpty(token))
                return null;
            using (var c = Pg.Open(Pg.InstanceDatabase))
                return (int?)Pg.Scalar(c, "select UserID from eddsdbo.AuthenticationToken where Token = @p0 and Type = @p1", Hash(token), type);
        }

        public static void Revoke(string token)
        {
            if (string.IsNullOrEmpty(token))
                return;
            using (var c = Pg.Open(Pg.InstanceDatabase))
                Pg.Execute(c, "delete from eddsdbo.AuthenticationToken where Token = @p0", Hash(token));
        }

        public static string CookieToken => HttpContext.Current.Request.Cookies[CookieName]?.Value;

        /// <summary>The signed-in user of the request; a SOAP fault the client answers by signing in again otherwise.</summary>
        public static int RequireUser() =>
            UserOf(CookieToken, "Cookie") ?? throw new SoapException("NeedToReLoginException: sign in first", SoapException.ClientFaultCode);

        public static string Hash(string token)
        {
            using (var sha1 = SHA1.Create())
                return BitConverter.ToString(sha1.ComputeHash(Encoding.Unicode.GetBytes(token))).Replace("-", "");
        }
    }
}
