/*
 * IIS module that sets up logging once per app domain and authenticates every request after the
 * platform's own authentication step. Init may run for several HttpApplication instances. The
 * static flag and lock make the bootstrap happen once, while each instance gets its own logger,
 * event handler and AuthenticationManager. Each request then flows through PostAuthenticateRequest
 * into ProcessRequest and HandleAuthentication.
 */
using Relativity.CustomPages.Authentication;
using Relativity.CustomPages.Exceptions;
using Relativity.CustomPages.WebConfigSettings;
using System;
using System.Security.Claims;
using System.Web;

using Relativity.APIHelper;
using Relativity.Logging;
using Relativity.Authentication.Options;
using Relativity.Authentication.Utility;
using Relativity.Authentication.Initializers;

namespace Relativity.CustomPages
{
	public class RequestModule : IHttpModule
	{
		private readonly IWebConfigSettings _configSettings = new WebConfigSettings.WebConfigSettings();
		private AuthenticationManager authenticationManager;
		private const string _SYSTEM = "Relativity";
		private const string _SUB_SYSTEM = "CustomPage";
		/// <summary>
		/// Stays a no-op logger until Init replaces it, so nothing is logged before initialization.
		/// </summary>
		private ILog _logger = new NullLogger();

		#region IHttpModule Members

		//This function is really part of IIS not part of C#.  DO NOT TOUCH OR MOVE
		public void Init(HttpApplication context)
		{
			if (!_bootStrapped)
			{
				lock (_lock)
				{
					// The second check inside the lock stops two instances that passed the first
					// check together from bootstrapping twice.
					if (!_bootStrapped)
					{
						IISInitializer.Intialize();
						var loggerOptions = new LoggerOptions()
						{
							System = _SYSTEM,
							SubSystem = _SUB_SYSTEM,
							Application = _configSettings.ApplicationGuid,
							ConnectionString = kCura.Config.Config.ConnectionString
						};
						Bootstrapper.InitAppDomain(loggerOptions);
						_bootStrapped = true;
						Log.Logger.ForContext<RequestModule>().LogInformation("Boot Strapped Successful");
					}
				}
			}

			_logger = Log.Logger.ForContext<RequestModule>();

			context.PostAuthenticateRequest += new EventHandler(PostAuthenticateRequest);

			authenticationManager = new AuthenticationManager(_configSettings,
				new CookieHelper(),
				TokenHelper.Instance,
				new RequestHelper(new DatabaseAuthenticationListManager()));
			
			_logger.LogInformation("Request Module Initialized", _configSettings.ApplicationGuid);
		}
		
		private static bool _bootStrapped = false;
		private static object _lock = new object();

		private void PostAuthenticateRequest(Object sender, EventArgs e)
		{
			ProcessRequest(new HttpContextWrapper(HttpContext.Current), this.authenticationManager);
		}

		/// <summary>
		/// Takes the authentication handler as a parameter so another IHandleAuthentication can be
		/// supplied; the type logged afterwards is whatever principal is current once handling
		/// finishes.
		/// </summary>
		internal void ProcessRequest(HttpContextBase httpContext, IHandleAuthentication authenticationManager)
		{
			authenticationManager.HandleAuthentication(httpContext);

			string AuthenticationType = ClaimsPrincipal.Current.Identity.AuthenticationType;
			_logger.LogDebug("Authentication on the request set to {authenticationType}", AuthenticationType);
		}
		
		//This function is really part of IIS not part of C#.  DO NOT TOUCH OR MOVE. It needs to be present
		public void Dispose()
		{
			_logger.LogInformation("Request Module Disposed", _configSettings.ApplicationGuid);
		}
		
		#endregion

	}
}
