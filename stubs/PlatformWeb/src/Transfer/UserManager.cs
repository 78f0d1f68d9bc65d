// Stands in for the platform's UserManager web service: forms sign-in by e-mail and password, distributed tokens for the download page.
using System;
using System.Web;
using System.Web.Services;
using PlatformApi;

namespace PlatformWeb.Transfer
{
    [WebService(Namespace = "http://www.kCura.com/EDDS/UserManager")]
    public class UserManager : WebService
    {
        /// <summary>Ends the session of the request's cookie, if any.</summary>
        [WebMethod]
        public void ClearCookiesBeforeLogin()
        {
            WebApiSession.Revoke(WebApiSession.CookieToken);
            Context.Response.Cookies.Add(new HttpCookie(WebApiSession.CookieName, "") { Path = "/", Expires = DateTime.UtcNow.AddDays(-1) });
        }

        /// <summary>True and a session cookie for an enabled user with this password.</summary>
        [WebMethod]
        public bool Login(string emailAddress, string password)
        {
            if (!Users.Check(emailAddress, password))
                return false;
            string token = WebApiSession.Issue(WebApiSession.UserId(emailAddress), "Cookie");
            Context.Response.Cookies.Add(new HttpCookie(WebApiSession.CookieName, token) { Path = "/", Secure = true, HttpOnly = true });
            return true;
        }

        /// <summary>A token of the signed-in user that the download page takes in place of the cookie.</summary>
        [WebMethod]
        public string GenerateDistributedAuthenticationToken()
        {
            return WebApiSession.Issue(WebApiSession.RequireUser(), "Distributed");
        }
    }
}
