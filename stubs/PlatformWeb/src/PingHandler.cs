// Stands in for the platform's web server: a plain page showing the platform web side is served.
using System.Web;

namespace PlatformWeb
{
    public class PingHandler : IHttpHandler
    {
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            context.Response.Write("PlatformWeb " + (context.Request.IsSecureConnection ? "https" : "http"));
        }
    }
}
