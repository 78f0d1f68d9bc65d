/*
 * Authenticates each custom page request from either a bearer token or the RelativityAuth cookie.
 * HandleAuthentication builds a claims identity through GetClaimIdentityFromRequest. An accepted
 * identity becomes both the thread principal and the HttpContext user. A rejected identity, or any
 * exception, is logged and the context goes to the request helper's SetErrorResponse. When the
 * OverrideAuthentication setting is true, the request passes with no principal set, and the
 * injected helpers carry every external check.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading;
using System.Web;

using Relativity.CustomPages.Exceptions;
using Relativity.CustomPages.WebConfigSettings;
using Relativity.Logging;
using Relativity.Authentication.Extensions;
using Relativity.Authentication.Utility;
using Relativity.Authentication.Models;

namespace Relativity.CustomPages.Authentication
{
    class AuthenticationManager : IHandleAuthentication
    {
        private IWebConfigSettings _configSettings;
        private ICookieHelper _cookieHelper;
        private ITokenHelper _tokenHelper;
        private IRequestHelper _requestHelper;
        /// <summary>
        /// Request header holding the workspace ID; only bearer requests read it.
        /// </summary>
        internal const string _WORKSPACE_ID_HEADER_IDENTIFIER = "WorkspaceId";
        /// <summary>
        /// Claim type that carries the header value; CallContextRequestInfo looks up this same
        /// string to read it back.
        /// </summary>
        internal const string _WORKSPACE_ID_CLAIM_IDENTIFIER = "WorkspaceIdFromHeader";
        private readonly ILog _logger = Log.Logger.ForContext<AuthenticationManager>();

        public AuthenticationManager(IWebConfigSettings configSettings, ICookieHelper cookieHelper, ITokenHelper tokenHelper, IRequestHelper requestHelper)
        {
            _configSettings = configSettings;
            _cookieHelper = cookieHelper;
            _tokenHelper = tokenHelper;
            _requestHelper = requestHelper;
        }

        public void HandleAuthentication(HttpContextBase httpContext)
        {
            try
            {
                if (!_configSettings.OverrideAuthentication)
                {
                    ClaimsIdentity claimsIdentity = GetClaimIdentityFromRequest(httpContext.Request);
                    ClaimsPrincipal claimsPrincipal = new ClaimsPrincipal(claimsIdentity);

                    // Cookie identities must also pass ClaimsAreValid, while one typed with the
                    // bearer constant is accepted as is; its token already went through
                    // ValidateToken before the identity was built.
                    bool claimsAreValidFromCookies = claimsIdentity.AuthenticationType == Constants._COOKIE_AUTHENTICATION_TYPE && _requestHelper.ClaimsAreValid(claimsPrincipal);
                    if (claimsIdentity.AuthenticationType == Constants._BEARER_AUTHENTICATION_TYPE || claimsAreValidFromCookies)
                    {
                        // Both are set so code reading Thread.CurrentPrincipal or
                        // ClaimsPrincipal.Current and code reading HttpContext.User see the same
                        // principal.
                        Thread.CurrentPrincipal = claimsPrincipal;
                        httpContext.User = claimsPrincipal;
                    }
                    else
                    {
                        _logger.LogError("Unauthenticated Request {request} {referrer} from {address} {name}",
                        httpContext.Request.RawUrl,
                        httpContext.Request.UrlReferrer,
                        httpContext.Request.UserHostAddress,
                        httpContext.Request.UserHostName);
                        _requestHelper.SetErrorResponse(httpContext);
                    }
                }
                else
                {
                    _logger.LogDebug("override authentication set, skipping authentication for custom page request");
                }
            }
            catch (Exception ex)
            {
                // AccessDeniedException from GetClaimIdentityFromRequest lands here too, so a
                // missing or invalid credential ends in the same error response as an unexpected
                // failure.
                _logger.LogError(ex, "custom page authentication failed");
                _requestHelper.SetErrorResponse(httpContext);
            }
        }

        /// <summary>
        /// Picks the credential source in fixed order. A non-empty Authorization header wins even
        /// when the cookie is also present, then comes the RelativityAuth cookie, and with neither
        /// it throws AccessDeniedException; the identity's authentication type records the source
        /// used.
        /// </summary>
        private ClaimsIdentity GetClaimIdentityFromRequest(HttpRequestBase request)
        {
            List<Claim> claims;
            string authenticationType;
            string authorizationHeader = request.Headers["Authorization"];
            var possibleAuthCookie = request.Cookies["RelativityAuth"];

            if (!string.IsNullOrEmpty(authorizationHeader))  // bearer token model
            {
                // Takes the second space-separated word as the token, so "Bearer abc123" yields
                // "abc123"; the first word is not inspected.
                string token = authorizationHeader.Split(' ')[1];

                if (!_tokenHelper.ValidateToken(token))
                {
                    _logger.LogError("bearer token invalid: {token}");
                    throw new AccessDeniedException();
                }

                claims = _tokenHelper.ParseToken(token);
                authenticationType = RelativityBearerTokenAuthentication.AuthenticationType;
                _logger.LogDebug("authentication method: {type}", authenticationType);
            }
            else if (possibleAuthCookie != null)  // cookies model
            {
                claims = _cookieHelper.GetClaimsFromCookie(possibleAuthCookie.Value);
                authenticationType = Constants._COOKIE_AUTHENTICATION_TYPE;
                _logger.LogDebug("authentication method: {type}", authenticationType);
            }
            else  // no auth
            {
                _logger.LogWarning("no authentication method {request} {referrer} from {address} {name}",
                    request.Url,
                    request.UrlReferrer,
                    request.UserHostAddress,
                    request.UserHostName);

                throw new AccessDeniedException();
            }

            // Only bearer requests get the workspace claim, so a WorkspaceId header of "1017"
            // becomes a WorkspaceIdFromHeader claim with value "1017"; an empty or absent header
            // adds nothing.
            if (authenticationType.Equals(RelativityBearerTokenAuthentication.AuthenticationType))  // bearer token model
            {
                string workspaceId = request.Headers[_WORKSPACE_ID_HEADER_IDENTIFIER];
                if (!string.IsNullOrEmpty(workspaceId))
                {
                    _logger.LogDebug("workspace artifactId on the request set to {workspaceId}", workspaceId);
                    claims.Add(new Claim(_WORKSPACE_ID_CLAIM_IDENTIFIER, workspaceId));
                }
            }

            return new ClaimsIdentity(claims, authenticationType);
        }
    }
}
