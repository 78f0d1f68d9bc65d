/*
 * Sends HTTP requests to the host in the connection info and returns the response body as a
 * string, or as an object deserialized from JSON. Every public method funnels into RequestAsync,
 * which wraps SendAsync in a Polly wait-and-retry policy. SendAsync builds a new HttpClient for
 * each attempt, attaches authentication, and throws a TransferException on a timeout or a
 * non-success status. The caller supplies the delay before each retry, a retry callback and the
 * error title and message builders. GlobalSettings decides which statuses are fatal and therefore
 * not retried.
 */
namespace Relativity.Transfer
{
	using System;
	using System.Globalization;
	using System.Net;
	using System.Net.Http;
	using System.Text;
	using System.Threading;
	using System.Threading.Tasks;

	using Newtonsoft.Json;

	using Polly;

	using Relativity.Transfer.Resources;

	/// <summary>
	/// Sends JSON to the platform's REST services, retrying failures that are not fatal.
	/// </summary>
	internal class RestClient
	{
		private readonly HttpConnectionInfo connectionInfo;
		private readonly ITransferLog log;
		/// <summary>
		/// The HttpClient timeout for a single attempt, not for the whole retry sequence.
		/// </summary>
		private readonly double timeoutSeconds;
		/// <summary>
		/// The number of retries after the first send, so 5 allows up to 6 sends of the same
		/// request.
		/// </summary>
		private readonly int maxRetryAttempts;

		public RestClient(HttpConnectionInfo connectionInfo, ITransferLog log, double timeoutSeconds, int maxRetryAttempts)
		{
			this.connectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));
			this.log = log ?? throw new ArgumentNullException(nameof(log));
			this.timeoutSeconds = timeoutSeconds;
			this.maxRetryAttempts = maxRetryAttempts;
		}

		public async Task<T> RequestPostAsync<T>(
			string endpoint,
			string content,
			Func<int, TimeSpan> sleepDurationProvider,
			Action<Exception, TimeSpan, Context> onRetry,
			Func<HttpStatusCode, string> onEndpointErrorTitle,
			Func<HttpStatusCode, string> onEndpointErrorMessage,
			CancellationToken token)
		{
			string json = await this.RequestJsonPostAsync(endpoint, content, sleepDurationProvider, onRetry, onEndpointErrorTitle, onEndpointErrorMessage, token)
				.ConfigureAwait(false);
			// A successful body is deserialized with Json.NET's default settings.
			return JsonConvert.DeserializeObject<T>(json);
		}

		/// <summary>
		/// Posts the content and returns the response body. A status the settings call fatal, or a cancellation, is not retried.
		/// </summary>
		public Task<string> RequestJsonPostAsync(
			string endpoint,
			string content,
			Func<int, TimeSpan> sleepDurationProvider,
			Action<Exception, TimeSpan, Context> onRetry,
			Func<HttpStatusCode, string> onEndpointErrorTitle,
			Func<HttpStatusCode, string> onEndpointErrorMessage,
			CancellationToken token) =>
			this.RequestAsync(HttpMethod.Post, endpoint, content, sleepDurationProvider, onRetry, onEndpointErrorTitle, onEndpointErrorMessage, token);

		/// <summary>
		/// Gets the endpoint's JSON as an object, with the same retries as a post.
		/// </summary>
		public async Task<T> RequestGetAsync<T>(
			string endpoint,
			Func<int, TimeSpan> sleepDurationProvider,
			Action<Exception, TimeSpan, Context> onRetry,
			Func<HttpStatusCode, string> onEndpointErrorTitle,
			Func<HttpStatusCode, string> onEndpointErrorMessage,
			CancellationToken token)
		{
			// Null content makes SendAsync attach no body to the GET.
			string json = await this.RequestAsync(HttpMethod.Get, endpoint, null, sleepDurationProvider, onRetry, onEndpointErrorTitle, onEndpointErrorMessage, token)
				.ConfigureAwait(false);
			return JsonConvert.DeserializeObject<T>(json);
		}

		private Task<string> RequestAsync(
			HttpMethod method,
			string endpoint,
			string content,
			Func<int, TimeSpan> sleepDurationProvider,
			Action<Exception, TimeSpan, Context> onRetry,
			Func<HttpStatusCode, string> onEndpointErrorTitle,
			Func<HttpStatusCode, string> onEndpointErrorMessage,
			CancellationToken token)
		{
			// RequestAsync is not async, so this check throws to the caller directly instead of
			// through the returned task, and the policy never retries it.
			if (string.IsNullOrEmpty(endpoint))
			{
				throw new ArgumentNullException(nameof(endpoint), CoreStrings.NoEndpointProvided);
			}

			// Any exception is retried except cancellation (TaskCanceledException included, as it
			// derives from OperationCanceledException) and a TransferException marked fatal; those
			// propagate at once. Once the retries are used up, the last exception propagates.
			// Passing the token to ExecuteAsync also cuts short the wait between attempts.
			return Policy.Handle<Exception>(e => !(e is OperationCanceledException) && !(e is TransferException transferException && transferException.Fatal))
				.WaitAndRetryAsync(this.maxRetryAttempts, sleepDurationProvider, onRetry)
				.ExecuteAsync(ct => this.SendAsync(method, endpoint, content, onEndpointErrorTitle, onEndpointErrorMessage, ct), token);
		}

		private async Task<string> SendAsync(
			HttpMethod method,
			string endpoint,
			string content,
			Func<HttpStatusCode, string> onEndpointErrorTitle,
			Func<HttpStatusCode, string> onEndpointErrorMessage,
			CancellationToken token)
		{
			Uri url = UrlHelper.Combine(this.connectionInfo.Host, endpoint);
			var handler = new HttpClientHandler();
			// A credential that yields an authorization header is sent as a header; otherwise its
			// network credentials go on the handler. With no credential at all, the request
			// carries no authentication.
			string header = this.connectionInfo.Credential?.GetAuthenticationHeader();
			if (string.IsNullOrEmpty(header))
			{
				handler.Credentials = this.connectionInfo.Credential?.CreateCredentials();
			}

			// Disposing the client also disposes the handler. A timeout of 300 means each attempt
			// may take up to five minutes.
			using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(this.timeoutSeconds) })
			using (var request = new HttpRequestMessage(method, url))
			{
				if (!string.IsNullOrEmpty(header))
				{
					request.Headers.TryAddWithoutValidation("Authorization", header);
				}

				request.Headers.TryAddWithoutValidation("X-CSRF-Header", "-");
				if (content != null)
				{
					request.Content = new StringContent(content, Encoding.UTF8, "application/json");
				}

				this.log.LogDebug("Sending {Method} to the '{Endpoint}' endpoint.", method, url);
				HttpResponseMessage response;
				try
				{
					response = await client.SendAsync(request, token).ConfigureAwait(false);
				}
				catch (TaskCanceledException e) when (!token.IsCancellationRequested)
				{
					throw new TransferException(CoreStrings.HttpTimeoutExceptionMessage, e);
				}

				using (response)
				{
					// The body is read in both cases but used only on success; the error message
					// is built from the status alone.
					string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					if (response.IsSuccessStatusCode)
					{
						return body;
					}

					HttpStatusCode status = response.StatusCode;
					// Missing parts format as empty strings, and Trim removes only the outer
					// spaces. For example, title "Login failed", status 401 and no message or
					// detail give "Login failed (401):".
					string message = string.Format(
						CultureInfo.CurrentCulture,
						"{0} ({1}): {2} {3}",
						onEndpointErrorTitle?.Invoke(status),
						(int)status,
						onEndpointErrorMessage?.Invoke(status),
						GlobalSettings.Instance.FatalHttpStatusCodeDetailedMessage?.Invoke(status)).Trim();
					// The fatal flag is what the filter in RequestAsync checks to decide whether
					// the error ends the retries.
					throw new TransferException(message, GlobalSettings.Instance.FatalHttpStatusCodes.Contains(status));
				}
			}
		}
	}
}
