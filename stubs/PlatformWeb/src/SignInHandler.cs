// Stands in for the platform's sign-in page: a user's e-mail and password give a sign-in token, kept hashed in the instance database.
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
            string token = Transfer.WebApiSession.Issue(Transfer.WebApiSession.UserId(email), "Cookie");
            context.Response.Cookies.Add(new HttpCookie("RelativityAuth", token) { Path = "/", Secure = true, HttpOnly = true });
            context.Response.Write(token);
        }
    }
}
