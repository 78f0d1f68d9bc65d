/*
 * CSRF manager whose checks never throw and whose token is a fixed value. ConnectionHelper picks
 * it for bearer-authenticated requests when the bearer toggle is on, in place of the
 * cookie-checking CSRFManager.
 */
using System;
using Relativity.API;

namespace Relativity.CustomPages
{
    [Serializable]
    internal class AlwaysValidCSRFManager : ICSRFManager
    {
        private const string _DEFAULT_CSRF_VALUE = ".";

        public string CSRFToken
        {
            get
            {
                return _DEFAULT_CSRF_VALUE;
            }
        }

        public string CSRFHeaderName
        {
            get
            {
                return "X-CSRF-Header";
            }
        }

        public void CheckCSRF()
        {
            // noop
        }

        public void CheckAgainstCSRF(string csrf)
        {
            // noop
        }
    }
}
