namespace Relativity.Transfer.Http
{
	using System;

	/// <summary>
	/// Http transfer path data.
	/// </summary>
	public sealed class HttpTransferPathData
	{
		/// <summary>
		/// The HTTP transfer data key.
		/// </summary>
		/// <remarks>This key must be the same as in Relativity.</remarks>
		public const string HttpTransferPathDataKey = "HttpTransferPathData";

		/// <summary>
		/// Initializes a new instance of the <see cref="HttpTransferPathData"/> class.
		/// </summary>
		public HttpTransferPathData()
		{
			// Ids default to zero and the export type to NativeFile, so a new instance with
			// nothing set builds a native file download URL.
			this.ArtifactId = 0;
			this.RemoteGuid = string.Empty;
			this.FileFieldArtifactId = 0;
			this.FileId = 0;
			this.LongTextFieldArtifactId = 0;
			this.ExportType = ExportType.NativeFile;
		}

		/// <summary>
		/// Gets or sets the artifact id.
		/// </summary>
		/// <value>the artifact id</value>
		public int ArtifactId { get; set; }

		/// <summary>
		/// Gets or sets the remote guid.
		/// </summary>
		/// <value>the remote guid</value>
		public string RemoteGuid { get; set; }

		/// <summary>
		/// Gets or sets the file field artifact id.
		/// </summary>
		/// <value>the file field artifact id</value>
		public int FileFieldArtifactId { get; set; }

		/// <summary>
		/// Gets or sets the file id.
		/// </summary>
		/// <value>the file id</value>
		public int FileId { get; set; }

		/// <summary>
		/// Gets or sets the long text field artifact id.
		/// </summary>
		/// <value>the long text field artifact id</value>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long", Justification = "The Relativity long text field.")]
		public int LongTextFieldArtifactId { get; set; }

		/// <summary>
		/// Gets or sets the export type.
		/// </summary>
		/// <value>the export type</value>
		public ExportType ExportType { get; set; }

		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <param name="transferPath">Transfer path.</param>
		/// <returns>the data</returns>
		/// <exception cref="ArgumentNullException">thrown if null</exception>
		public static HttpTransferPathData GetData(TransferPath transferPath)
		{
			if (transferPath == null)
			{
				throw new ArgumentNullException(nameof(transferPath));
			}

			// Returns null when there is no data dictionary, when the key is missing, or when the
			// stored value is not an HttpTransferPathData.
			if ((transferPath.Data != null) && transferPath.Data.ContainsKey(HttpTransferPathDataKey))
			{
				return transferPath.Data[HttpTransferPathDataKey] as HttpTransferPathData;
			}

			return null;
		}
	}
}
