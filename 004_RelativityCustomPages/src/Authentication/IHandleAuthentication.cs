using System.Web;

namespace Relativity.CustomPages.Authentication
{
    /// <summary>
    /// Signs in the request: sets its principal, or ends it with an error response.
    /// </summary>
    internal interface IHandleAuthentication
    {
        void HandleAuthentication(HttpContextBase httpContext);
    }
}
