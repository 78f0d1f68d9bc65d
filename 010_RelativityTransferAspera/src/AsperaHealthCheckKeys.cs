namespace Relativity.Transfer.Aspera
{
	/// <summary>
	///     A container for Aspera health check keys.
	/// </summary>
	public static class AsperaHealthCheckKeys
	{
		/// <summary>
		///     The Aspera log location.
		/// </summary>
		public const string AsperaLog = "aspera-log";

		/// <summary>
		///     The client identifier.
		/// </summary>
		public const string ClientId = "client-id";

		/// <summary>
		///     The client results of transferring a test document from the Aspera server to the test file share.
		/// </summary>
		public const string DownloadTestResult = "download-test-result";

		/// <summary>
		///     The client error.
		/// </summary>
		public const string Error = "error-message";

		/// <summary>
		///     The client results of comparing the Aspera log client ID with the file share name on the server.
		/// </summary>
		public const string SupportCheck = "support-check";

		/// <summary>
		///     The client results of transferring a test document from the test file share to the Aspera server.
		/// </summary>
		public const string UploadTestResult = "upload-test-result";

		/// <summary>
		///     The client results of doing TCP and UDP port connection tests.
		/// </summary>
		public const string PortTestResult = "port-test-result";
	}
}
