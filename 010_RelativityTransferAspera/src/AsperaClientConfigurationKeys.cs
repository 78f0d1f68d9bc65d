namespace Relativity.Transfer.Aspera
{
	/// <summary>
	///     Defines Aspera configuration options.
	/// </summary>
	public static class AsperaClientConfigurationKeys
	{
		/// <summary>
		///     Defines user name for a connection (anonymous mode).
		/// </summary>
		public const string AccountUserName = "aspera-account-username";

		/// <summary>
		///     Defines password for a connection (anonymous mode).
		/// </summary>
		public const string AccountPassword = "aspera-account-password";

		/// <summary>
		///     Defines user name for a Node API connection.
		/// </summary>
		public const string NodeAccountUserName = "node-aspera-account-username";

		/// <summary>
		///     Defines password for a Node API connection.
		/// </summary>
		public const string NodeAccountPassword = "node-aspera-account-password";

		/// <summary>
		///     Defines a subset of the path that will be applied to the beginning of your path for Aspera Connect.	
		///     Used primarily to define a root subfolder for native files that is unknown.
		///     Example:
		///			"\\server\EDDS" is the base SMB file share for all files accessed via Aspera.
		///			"Files\Native" is the native file location under that file share.
		///			Your mapped file is wordpdf.doc directly under "Files\Native".
		///			Combined these produce the path "\\server\EDDS\Files\Native\wordpdf.doc".
		///		The Doc Root path allows you to set the EDDS identifier to the front of that path (ex. EDDS123)
		///			to make it "\\server\EDDS\Files\Native\EDDS\wordpdf.doc".
		///		Set the value of Misc1 to "EDDS123" and it will be inserted into the path. <br/>
		///		Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string DocRootLevels = "aspera-doc-root-levels";

		/// <summary>
		///     Defines whether intermediate directories needed to transmit or store a file are automatically created
		///     if they do not already exist on the server.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string CreateDirectories = "aspera-create-directories";

		/// <summary>
		///     Defines the AES encryption method.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string EncryptionCipher = "aspera-encryption-cipher";

		/// <summary>
		///     Defines whether to record FASP protocol transfer events
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string FaspDebugEnabled = "aspera-fasp-debug-enabled";

		/// <summary>
		///     Defines whether or not the number of lines logged for a specific file should be limited.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string HealthCheckLogMaxLine = "health-check-log-max-line";

		/// <summary>
		///     Defines host IP for a connection.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string Host = "aspera-host";

		/// <summary>
		///     Defines host IP for a Node API connection.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string NodeHost = "node-aspera-host";
		
		/// <summary>
		///     Defines the number of threads to use when processing file metadata during a session.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string MetaThreadCount = "aspera-meta-threadcount";

		/// <summary>
		///     Defines the action that should be taken if the destination file already exists
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string OverwritePolicy = "aspera-overwrite-policy";

		/// <summary>
		///     Defines the suffix for partial transfers.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string PartialFileSuffix = "aspera-partialfile-suffix";

		/// <summary>
		///     Defines the suffix for resumed transfers.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string ResumeSuffix = "aspera-resume-suffix";

		/// <summary>
		///     Defines the behavior when a download or upload fails or is interrupted.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string Policy = "aspera-policy";

		/// <summary>
		///     Defines the number of threads allocated to file read operations at the source.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string ReadThreadCount = "aspera-read-threadcount";

		/// <summary>
		///     Defines the desired resume behavior.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string ResumeCheck = "aspera-resume-check";

		/// <summary>
		///     Defines whether to enable moving the destination file out of the way
		///     before overwriting the destination file.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string SaveBeforeOverwriteEnabled = "aspera-save-before-overwrite-enabled";

		/// <summary>
		///     Defines the number of threads allocated for file scan tasks.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string ScanThreadCount = "aspera-scan-threadcount";

		/// <summary>
		///     Defines aspera security token for a connection.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string SecurityToken = "aspera-security-token";

		/// <summary>
		///     Defines SSH Private Key file for a connection.
		/// </summary>
		public const string SshPrivateKeyFile = "aspera-ssh-private-key-file";

		/// <summary>
		///     Defines SSH Private Key file passphrase for a connection.
		/// </summary>
		public const string SshPassphrase = "aspera-ssh-passphrase";

		/// <summary>
		///     Defines TCP port used for control connection to remote host.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string TcpPort = "aspera-tcp-port";

		/// <summary>
		///     Defines the destination path that the Aspera test connection will use to test a transfer.
		/// </summary>
		public const string TestConnectionDestinationPath = "aspera-testconnection-destination-path";

		/// <summary>
		///     Defines the UDP port start range.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string UdpPortStartRange = "aspera-udp-port-start-range";

		/// <summary>
		///     Defines the UDP port end range.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string UdpPortEndRange = "aspera-udp-port-end-range";

		/// <summary>
		///     Defines the number of threads allocated for file write operations at the destination.
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string WriteThreadCount = "aspera-write-threadcount";

		/// <summary>
		///     Defines the datagram size
		///     Value of this setting should be considered carefully. Changing the value may impact database records.
		/// </summary>
		public const string DatagramSize = "aspera-datagram-size";
	}
}
