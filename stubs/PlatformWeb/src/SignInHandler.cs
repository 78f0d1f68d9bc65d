// Stands in for the platform's sign-in page: a user's e-mail and password give a sign-in token, kept hashed in the instance database.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using PlatformApi;

namespace PlatformWeb
{
    /// <summary>
    /// POST signin (form fields email, password): sets the sign-in cookie RelativityAuth for the whole site and
    /// answers the token, which also serves as "Authorization: Bearer &lt;token&gt;". Wrong credentials give 401.
    /// </summary>
    public class SignInHandler : IHttpHandler
    {
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            string email = context.Request.Form["email"], password = context.Request.Form["password"];
            context.Response.ContentType = "text/plain";
            if (!Users.Check(email, password))
            {
                context.Response.StatusCode = 401;
                context.Response.Write("Wrong e-mail address or password");
                return;
            }
            string token = Guid.NewGuid().ToString();
            using (var c = Pg.Open(Pg.InstanceDatabase))
            {
                int userId = (int)Pg.Scalar(c, "select artifactid from eddsdbo.\"user\" where emailaddress = @p0", email);
                Pg.Execute(c, "insert into eddsdbo.AuthenticationToken (Token, UserID, CreatedOn, Type) values (@p0, @p1, now() at time zone 'utc', 'Cookie')",
                    Hash(token), userId);
            }
            context.Response.Cookies.Add(new HttpCookie("RelativityAuth", token) { Path = "/", Secure = true, HttpOnly = true });
            context.Response.Write(token);
        }

        /// <summary>Tokens are kept as the upper-case hex SHA-1 of their UTF-16 bytes.</summary>
        static string Hash(string token)
        {
            using (var sha1 = SHA1.Create())
                return BitConverter.ToString(sha1.ComputeHash(Encoding.Unicode.GetBytes(token))).Replace("-", "");
        }
    }
}
