/*
 * Runs once at web application startup, registering all MVC areas and then the application's
 * routes.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace DeletionGraph
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();
            RouteConfig.RegisterRoutes(RouteTable.Routes);
        }
    }
}
