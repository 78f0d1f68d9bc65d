/*
 * Turns exceptions from HTTP transfers into a user-facing message and a numeric code. A web
 * exception is classified by its status, and for protocol errors by the response's HTTP status
 * code. Any other exception falls back to its own message or HResult, except an overflow, which
 * gets the buffer-overflow message.
 */
namespace Relativity.Transfer.Http
{
    using System;
    using System.Net;
    using Resources;

    /// <summary>
    /// The http error codes.
    /// </summary>
    internal static class HttpErrorCodes
    {
        #region Methods

        public static string GetErrorMessage(Exception e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            string error = e.Message;

			// For a non-web exception, only OverflowException maps to a resource string; any other
			// exception returns its own Message unchanged.
			if (!(e is WebException webException))
			{
				// All other exceptions.
				switch (e)
				{
					case OverflowException _:
						return HttpStrings.BufferOverflowExceptionMessage;
					default:
						return error;
				}
			}

            // Transport failures map to fixed resource strings; a status not listed here falls to
            // the default branch and returns the exception's own message.
            switch (webException.Status)
            {
                case WebExceptionStatus.ConnectFailure:
                {
                    return HttpStrings.ConnectionError;
                }

                case WebExceptionStatus.ConnectionClosed:
                {
                    return HttpStrings.ConnectionLostError;
                }

                case WebExceptionStatus.NameResolutionFailure:
                {
                    return HttpStrings.DnsError;
                }

                case WebExceptionStatus.Timeout:
                {
                    return HttpStrings.ConnectionTimeoutError;
                }

                // A protocol error means the server replied with a failing status. Only 403 and
                // 503 get specific messages; any other status, or a response that is not an
                // HttpWebResponse, gives the generic transfer-failed message.
                case WebExceptionStatus.ProtocolError:
                {
                    // Check if forbidden.
                    if (webException.Response is HttpWebResponse httpWebResponse)
                    {
                        switch (httpWebResponse.StatusCode)
                        {
                            case HttpStatusCode.Forbidden:
                            {
                                return HttpStrings.ForbiddenError;
                            }

                            case HttpStatusCode.ServiceUnavailable:
                            {
                                return HttpStrings.ServiceUnavailableError;
                            }
                        }

                        return HttpStrings.TransferFailedExceptionMessage;
                    }

                    return HttpStrings.TransferFailedExceptionMessage;
                }

                default:
                    return error;
            }
        }

        public static int? GetErrorCode(Exception e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            // HResult is the fallback. A WebException whose response is an HttpWebResponse yields
            // the HTTP status instead, e.g. 404 for Not Found, so the result is never null.
            int code = e.HResult;
            if (!(e is WebException webException))
			{
				return code;
			}

			if (!(webException.Response is HttpWebResponse httpWebResponse))
			{
				return code;
			}

			return (int)httpWebResponse.StatusCode;
        }

        #endregion
    }
}
