namespace Relativity.Transfer.Http
{
	/// <summary>
	///     Represents HTTP client configuration keys.
	/// </summary>
	public static class HttpClientConfigurationKeys
	{
		/// <summary>
		///     Gets the configuration value indicating whether the upload pipeline should automatically create directories
		///     for each path being uploaded.
		/// </summary>
		public const string CreateDirectories = "http-create-directories";
	}
}
