namespace Relativity.Transfer.Http
{
	internal class HttpClientLimits : ClientLimits
	{
		/// <summary>
		/// 259 is the supported max path length. Then, we should remove 36 symbols that our plugin added to each path, and 1 symbol for extra backslash for the directory path
		/// </summary>
		private const int HttpMaxSupportedPathLength = 259 - HttpTransferFileNameLength - AddedFilePathBackslash;
		private const int HttpTransferFileNameLength = 36;
		private const int AddedFilePathBackslash = 1;
		public HttpClientLimits()
		{
			// Only the 259 total is stored here; the 36 characters added to each file name are
			// passed separately through TransferFileNameLength so the validator can allow for
			// them.
			this.MaxSupportedPathLength = 259;
			this.TransferFileNameLength = HttpTransferFileNameLength;
		}
	}
}
