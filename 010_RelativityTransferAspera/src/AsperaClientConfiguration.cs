namespace Relativity.Transfer.Aspera
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Resources;
	using System.Runtime.Serialization;
	using System.Security;
	using Relativity.Transfer.Aspera.Resources;

	/// <summary>
	/// Defines the required properties for the <see cref="AsperaTransferClient"/>.
	/// </summary>
	[Serializable]
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "The name is more appropriate for its usage.")]
	public class AsperaClientConfiguration : ClientConfiguration
	{
		/// <summary>
		/// The default value for the connection check Aspera credential cache.
		/// </summary>
		public const bool DefaultConnectionCheckAsperaCredentialCacheEnable = true;

		/// <summary>
		/// The default value for <see cref="DocRootLevels"/>.
		/// </summary>
		public const int DefaultDocRootLevels = 1;

		/// <summary>
		/// The default value for <see cref="HealthCheckLogMaxLine"/>.
		/// </summary>
		public const int DefaultHealthCheckLogMaxLine = 100;

		/// <summary>
		/// The default value for <see cref="MetaThreadCount"/>.
		/// </summary>
		public const int DefaultMetaThreadCount = 0;

		/// <summary>
		/// The default value for <see cref="WriteThreadCount"/>.
		/// </summary>
		public const int DefaultWriteThreadCount = 0;

		/// <summary>
		/// The default value for <see cref="ScanThreadCount"/>.
		/// </summary>
		public const int DefaultScanThreadCount = 0;

		/// <summary>
		/// The default value for <see cref="ReadThreadCount"/>.
		/// </summary>
		public const int DefaultReadThreadCount = 0;

		/// <summary>
		/// The default value for <see cref="CreateDirectories"/>.
		/// </summary>
		public const bool DefaultCreateDirectories = true;

		/// <summary>
		/// The default value for <see cref="EncryptionCipher"/>.
		/// </summary>
		public const string DefaultEncryptionCipher = "AES_256";

		/// <summary>
		/// The default value for <see cref="FaspDebugEnabled"/>.
		/// </summary>
		public const bool DefaultFaspDebugEnabled = false;

		/// <summary>
		/// The default number of times to retry obtaining transfer statistics when a non-fatal error has occurred.
		/// </summary>
		public const int DefaultMaxNonFatalStatsRetryAttempts = 5;

		/// <summary>
		/// The default value for <see cref="OverwritePolicy"/>.
		/// </summary>
		public const string DefaultOverwritePolicy = "ALWAYS";

		/// <summary>
		/// The default value for <see cref="PartialFileSuffix"/>.
		/// </summary>
		public const string DefaultPartialFileSuffix = ".partial";

		/// <summary>
		/// The default value for <see cref="ResumeSuffix"/>.
		/// </summary>
		public const string DefaultResumeSuffix = ".aspx";

		/// <summary>
		/// The default value for <see cref="Policy"/>.
		/// </summary>
		public const string DefaultPolicy = "FAIR";

		/// <summary>
		/// The default value for <see cref="ResumeCheck"/>.
		/// </summary>
		public const string DefaultResumeCheck = "OFF";

		/// <summary>
		/// The default value for <see cref="SaveBeforeOverwriteEnabled"/>.
		/// </summary>
		public const bool DefaultSaveBeforeOverwriteEnabled = false;

		/// <summary>
		/// The default value for <see cref="TcpPort"/>.
		/// </summary>
		public const int DefaultTcpPort = 33001;

		/// <summary>
		/// The default value for <see cref="UdpPortStartRange"/>.
		/// </summary>
		public const int DefaultUdpPortStartRange = 33001;

		/// <summary>
		/// The default value for <see cref="UdpPortEndRange"/>.
		/// </summary>
		public const int DefaultUdpPortEndRange = 33050;

		/// <summary>
		/// The default testConnection destination path if no file share present.
		/// </summary>
		public const string DefaultTestConnectionDestinationPath = "/FTA/TestConnectionResults";

		/// <summary>
		/// The default for <see cref="AscpClientVersion"/>.
		/// </summary>
		public const AscpVersion DefaultAscpVersion = AscpVersion.Stable;

		/// <summary>
		/// The default for <see cref="UseAscp4"/>.
		/// </summary>
		public const bool DefaultUseAscp4 = false;

		/// <summary>
		/// The default for <see cref="DatagramSize"/>.
		/// </summary>
		public const int DefaultDatagramSize = 0; // 0 is indicating we will use the server-detected value.

		/// <summary>
		/// Minimal allowed datagram: 296.
		/// </summary>
		private const int FaspMinAllowedDatagramValue = 296;

		/// <summary>
		/// Maximum allowed datagram: 10000.
		/// </summary>
		private const int FaspMaxAllowedDatagramValue = 10000;

		/// <summary>
		/// Initializes a new instance of the <see cref="AsperaClientConfiguration"/> class.
		/// </summary>
		public AsperaClientConfiguration()
		{
			// Every constructor except the clone and deserialization constructors resets all
			// properties to their defaults; the dictionary constructor then copies the supplied
			// values back.
			this.Initialize();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AsperaClientConfiguration"/> class.
		/// </summary>
		/// <param name="properties">
		/// The dictionary of properties to copy.
		/// </param>
		public AsperaClientConfiguration(IDictionary<string, object> properties)
			: base(properties)
		{
			// Initialize runs after the base constructor copies the properties, so the supplied
			// keys such as aspera-host or aspera-tcp-port are copied again over the defaults.
			this.Initialize();
			foreach (KeyValuePair<string, object> pair in properties)
			{
				this[pair.Key] = pair.Value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AsperaClientConfiguration"/> class.
		/// </summary>
		/// <param name="configuration">
		/// The configuration to clone from.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// When <paramref name="configuration"/> is <c>null</c>.
		/// </exception>
		public AsperaClientConfiguration(ClientConfiguration configuration)
			: base(configuration)
		{
			if (configuration == null)
			{
				throw new ArgumentNullException("configuration");
			}

			// The clone constructor skips Initialize, so the copied properties stay as they were
			// and only the credential is carried over explicitly.
			this.Credential = configuration.Credential;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="AsperaClientConfiguration"/> class.
		/// </summary>
		/// <param name="info">
		/// The serialization information.
		/// </param>
		/// <param name="context">
		/// The streaming context.
		/// </param>
		protected AsperaClientConfiguration(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The stored values are restored by the base dictionary after construction, so
			// Initialize is not run here: its entries would be left behind beside them.
		}

		/// <summary>
		/// Gets or sets the optional Aspera account username.
		/// This should only be set when overriding the auto-configured credential.
		/// This is retrieved from the workspace's default file share when the client is first initialized.
		/// </summary>
		[ConfigurationDocAttribute("aspera-account-username", "The optional Aspera account username." +
			"This should only be set when overriding the auto-configured credential. " + 
			"This is retrieved from the workspace's default file share when the client is first initialized.")]
		public string AccountUserName
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-account-username", null); }
			set { this["aspera-account-username"] = value; }
		}

		/// <summary>
		/// Gets or sets the optional Aspera account password.
		/// This should only be set when overriding the auto-configured credential.
		/// This is retrieved from the workspace's default file share when the client is first initialized.
		/// </summary>
		[ConfigurationDocAttribute("aspera-account-password", "The optional Aspera account password. This should only be set when " +
			"overriding the auto-configured credential. " +
			"This is retrieved from the workspace's default file share when the client is first initialized.")]
		public string AccountPassword
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-account-password", null); }
			set { this["aspera-account-password"] = value; }
		}

		/// <summary>
		/// Gets or sets the number of levels the Aspera doc root folder is relative to the Resource Server UNC path.
		/// This should never be changed unless the server configuration has deviated from the default.
		/// </summary>
		[ConfigurationDocAttribute("aspera-doc-root-levels", "The number of levels the Aspera doc root folder is relative to the File share Resource Server UNC path. This should never be changed unless the server configuration has deviated from the default.", DefaultDocRootLevels)]
		public int DocRootLevels
		{
			get { return DictionaryExtensions.GetInt32Value(this, "aspera-doc-root-levels", DefaultDocRootLevels); }
			set { this["aspera-doc-root-levels"] = value; }
		}

		/// <summary>
		/// Gets or sets the maximum number of lines to retrieve from the Aspera transfer log when performing a diagnostic check.
		/// </summary>
		[ConfigurationDocAttribute("health-check-log-max-line", "The maximum number of lines to retrieve from the Aspera transfer log when performing a diagnostic check.", DefaultHealthCheckLogMaxLine)]
		public int HealthCheckLogMaxLine
		{
			get { return DictionaryExtensions.GetInt32Value(this, "health-check-log-max-line", DefaultHealthCheckLogMaxLine); }
			set { this["health-check-log-max-line"] = value; }
		}

		/// <summary>
		/// Gets or sets the optional Aspera host name.
		/// This should only be set when overriding the auto-configured credential.
		/// This is retrieved from the workspace's default file share when the client is first initialized.
		/// </summary>
		[ConfigurationDocAttribute("aspera-host", "The optional Aspera host name." +
			"This should only be set when overriding the auto-configured credential. This is retrieved from " +
			"the workspace's default file share when the client is first initialized.")]
		public Uri Host
		{
			get { return DictionaryExtensions.GetUriValue(this, "aspera-host", null); }
			// The host is stored as a string so that GetSerializedCredential, which reads the key
			// "as string", can find it; a Uri stored directly under the key would read back as
			// null there.
			set { this["aspera-host"] = value != null ? value.ToString() : null; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to automatically create directories when they don't already exist.
		/// The default value is <c>true</c>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-create-directories", "Enable or disable whether to automatically create directories when they don't already exist.", DefaultCreateDirectories)]
		public bool CreateDirectories
		{
			get { return DictionaryExtensions.GetBooleanValue(this, "aspera-create-directories", DefaultCreateDirectories); }
			// Boolean and integer settings are stored as strings, and the typed getters parse them
			// back on read.
			set { this["aspera-create-directories"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the cipher used to encrypt all transferred data.
		/// The default value is <see cref="DefaultEncryptionCipher"/>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-encryption-cipher", "The cipher used to encrypt all transferred data. Accepted values include: NONE|AES_128|AES_192|AES_256.", DefaultEncryptionCipher, "NONE|AES_128|AES_192|AES_256")]
		public string EncryptionCipher
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-encryption-cipher", DefaultEncryptionCipher); }
			set { this["aspera-encryption-cipher"] = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to enable debug logging of the transfer logs.
		/// The default is <c>false</c>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-fasp-debug-enabled", "Enable or disable whether to apply debug logging to the transfer logs.", DefaultFaspDebugEnabled)]
		public bool FaspDebugEnabled
		{
			get { return DictionaryExtensions.GetBooleanValue(this, "aspera-fasp-debug-enabled", DefaultFaspDebugEnabled); }
			set { this["aspera-fasp-debug-enabled"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the number of threads Aspera receiver uses to create directories or 0 byte files.
		/// It takes effect on both client and server, when acting as a receiver.
		/// The default of zero causes the Aspera receiver to use its internal default, which may vary
		/// by operating system. This is a performance-tuning parameter for an Aspera receiver.
		/// The default is <see cref="DefaultMetaThreadCount"/>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-meta-threadcount", "The number of threads the Aspera receiver uses to create directories or 0 byte files. " +
			"It takes effect on both client and server, when acting as a receiver. " +
			"The default of zero causes the Aspera receiver to use its internal default, which " +
			"may vary by operating system. This is a performance-tuning parameter for an Aspera receiver.", DefaultMetaThreadCount)]
		public int MetaThreadCount
		{
			get { return DictionaryExtensions.GetInt32Value(this, "aspera-meta-threadcount", DefaultMetaThreadCount); }
			set { this["aspera-meta-threadcount"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the optional Aspera Node API account user name.
		/// This should only be set when overriding the auto-configured credential.
		/// This is retrieved from the workspace's default file share when the client is first initialized.
		/// </summary>
		[ConfigurationDocAttribute("node-aspera-account-username", "The optional Aspera Node API account user name." +
			"This should only be set when overriding the auto-configured credential. This is retrieved from " +
			"the workspace's default file share when the client is first initialized.")]
		public string NodeAccountUserName
		{
			get { return DictionaryExtensions.GetStringValue(this, "node-aspera-account-username", null); }
			set { this["node-aspera-account-username"] = value; }
		}

		/// <summary>
		/// Gets or sets the optional Aspera Node API account password.
		/// This should only be set when overriding the auto-configured credential.
		/// This is retrieved from the workspace's default file share when the client is first initialized.
		/// </summary>
		[ConfigurationDocAttribute("node-aspera-account-password", "The optional Aspera Node API account password." +
			"This should only be set when overriding the auto-configured credential. This is retrieved from " +
			"the workspace's default file share when the client is first initialized.")]
		public string NodeAccountPassword
		{
			get { return DictionaryExtensions.GetStringValue(this, "node-aspera-account-password", null); }
			set { this["node-aspera-account-password"] = value; }
		}

		/// <summary>
		/// Gets or sets the optional Aspera Node API host name.
		/// This should only be set when overriding the auto-configured credential.
		/// This is retrieved from the workspace's default file share when the client is first initialized.
		/// </summary>
		[ConfigurationDocAttribute("node-aspera-host", "The optional Aspera Node API host name." +
			"This should only be set when overriding the auto-configured credential. This is retrieved from " +
			"the workspace's default file share when the client is first initialized.")]
		public Uri NodeHost
		{
			get { return DictionaryExtensions.GetUriValue(this, "node-aspera-host", null); }
			set { this["node-aspera-host"] = value != null ? value.ToString() : null; }
		}

		/// <summary>
		/// Gets or sets the policy that determines whether to overwrite files at the target path.
		/// The transfer job will fail when this option is disabled and target paths already exist.
		/// The default is <see cref="DefaultOverwritePolicy"/>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-overwrite-policy", "The policy that determines whether to overwrite files at the target path. The transfer job will fail when this option is disabled and target paths already exist.", DefaultOverwritePolicy, "DIFFERENT|ALWAYS|DIFFERENT_AND_OLDER|NEVER|OLDER")]
		public string OverwritePolicy
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-overwrite-policy", DefaultOverwritePolicy); }
			set { this["aspera-overwrite-policy"] = value; }
		}

		/// <summary>
		/// Gets or sets the filename extension on the destination computer while the file is being transferred.
		/// Once the file has been completely transferred, this filename extension is removed.
		/// This must be specified when the <see cref="OverwritePolicy"/> is set.
		/// The default is <see cref="DefaultPartialFileSuffix"/>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-partialfile-suffix", "The filename extension on the destination computer while the file is being transferred. Once the file has been completely transferred, this filename extension is removed. This must be specified when the OverwritePolicy is set.", DefaultPartialFileSuffix)]
		public string PartialFileSuffix
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-partialfile-suffix", DefaultPartialFileSuffix); }
			set { this["aspera-partialfile-suffix"] = value; }
		}

		/// <summary>
		/// Gets or sets the filename extension for aspera transfer file that will be created for each file, while it's 
		/// being transferred. Once the file has been completely transferred, this file will be removed.
		/// The default is <see cref="DefaultResumeSuffix"/>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-resume-suffix", "Filename extension for aspera temporary transfer file that will be created for each file, while it's " + "being transferred. Once the file has been completely transferred, this file will be removed")]
		public string ResumeSuffix
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-resume-suffix", DefaultResumeSuffix); }
			set { this["aspera-resume-suffix"] = value; }
		}

		/// <summary>
		/// Gets or sets the default transfer rate and bandwidth policy.
		/// Care must be taken when deviating from the default FAIR policy since it 
		/// can cause significant transfer errors if an overly aggressive setting is used.
		/// The default is <see cref="DefaultPolicy"/>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-policy", "The default transfer rate and bandwidth policy. Care must be taken when deviating from the default FAIR policy since it " + "can cause significant transfer errors if an overly aggressive setting is used.", DefaultPolicy, "FAIR|FIXED|HIGH|LOW")]
		public string Policy
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-policy", DefaultPolicy); }
			set { this["aspera-policy"] = value; }
		}

		/// <summary>
		/// Gets or sets the number of threads the Aspera sender uses to read file contents from the source disk drive.
		/// It takes effect on both client and server when acting as a sender.
		/// The default of zero causes the Aspera sender to use its internal default, which may vary
		/// by operating system. This is a performance-tuning parameter for an Aspera sender.
		/// The default is 0.
		/// </summary>
		[ConfigurationDocAttribute("aspera-read-threadcount", "The number of threads the Aspera sender uses to read file contents from the source disk drive. " +
			"It takes effect on both client and server when acting as a sender. " +
			"The default of zero causes the Aspera sender to use its internal default, which may vary " +
			"by operating system. This is a performance-tuning parameter for an Aspera sender.", DefaultReadThreadCount)]
		public int ReadThreadCount
		{
			get { return DictionaryExtensions.GetInt32Value(this, "aspera-read-threadcount", DefaultReadThreadCount); }
			set { this["aspera-read-threadcount"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the resume policy for partially transferred files.
		/// When specified, retry attempts can take longer if the dataset includes a large number of small files.
		/// The default is <see cref="DefaultResumeCheck"/>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-resume-check", "The resume policy for partially transferred files. When specified, retry attempts can take longer if the dataset includes a large number of small files. Accepted values include: FILE_ATTRIBUTES|FULL_CHECKSUM|OFF|SPARSE_CHECKSUM.", DefaultResumeCheck, "FILE_ATTRIBUTES|FULL_CHECKSUM|OFF|SPARSE_CHECKSUM")]
		public string ResumeCheck
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-resume-check", DefaultResumeCheck); }
			set { this["aspera-resume-check"] = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to modify a filename that would overwrite an existing file 
		/// by renaming to filename.yyyy.mm.dd.hh.mm.ss.index.ext 
		/// (where index is set to 1 at the beginning of each new second and incremented for each file saved
		/// in this manner during the same second) 
		/// in the same directory before writing the new file. File attributes are maintained in the renamed file.
		/// The default is <see cref="DefaultSaveBeforeOverwriteEnabled"/>. 
		/// </summary>
		[ConfigurationDocAttribute("aspera-save-before-overwrite-enabled", "Enable or disable whether to modify a filename that would overwrite an existing file " + "by renaming to filename.yyyy.mm.dd.hh.mm.ss.index.ext " + "(where index is set to 1 at the beginning of each new second and incremented for each file saved " + "in this manner during the same second) " + "in the same directory before writing the new file. File attributes are maintained in the renamed file.", DefaultSaveBeforeOverwriteEnabled)]
		public bool SaveBeforeOverwriteEnabled
		{
			get { return DictionaryExtensions.GetBooleanValue(this, "aspera-save-before-overwrite-enabled", DefaultSaveBeforeOverwriteEnabled); }
			set { this["aspera-save-before-overwrite-enabled"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the number of threads the Aspera sender uses to scan directory contents.
		/// It takes effect on both client and server, when acting as a sender.
		/// The default of zero causes the Aspera sender to use its internal default.
		/// This is a performance-tuning parameter for an Aspera sender.
		/// The default is 0.
		/// </summary>
		[ConfigurationDocAttribute("aspera-scan-threadcount", "The number of threads the Aspera sender uses to scan directory contents. " +
			"It takes effect on both client and server, when acting as a sender. " +
			"The default of zero causes the Aspera sender to use its internal default. " +
			"This is a performance-tuning parameter for an Aspera sender.", DefaultScanThreadCount)]
		public int ScanThreadCount
		{
			get { return DictionaryExtensions.GetInt32Value(this, "aspera-scan-threadcount", DefaultScanThreadCount); }
			set { this["aspera-scan-threadcount"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the security token used to setup an ATS transfer.
		/// The default is <see cref="string.Empty"/>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-security-token", "The security token used to setup an ATS transfer.", "")]
		public string SecurityToken
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-security-token", string.Empty); }
			set { this["aspera-security-token"] = value; }
		}

		/// <summary>
		/// Gets or sets the SSH private key file used to support SSH public key authentication.
		/// The default is <c>null</c>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-ssh-private-key-file", "The SSH private key file used to support SSH public key authentication.", "")]
		public string SshPrivateKeyFile
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-ssh-private-key-file", null); }
			set { this["aspera-ssh-private-key-file"] = value; }
		}

		/// <summary>
		/// Gets or sets the optional SSH passphrase used to secure the private key.
		/// The default is <c>null</c>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-ssh-passphrase", "The optional SSH passphrase used to secure the private key.", "")]
		public string SshPassphrase
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-ssh-passphrase", null); }
			set { this["aspera-ssh-passphrase"] = value; }
		}

		/// <summary>
		/// Gets or sets the TCP port used for transfer initialization.
		/// The default is 33001.
		/// </summary>
		[ConfigurationDocAttribute("aspera-tcp-port", "The TCP port used for transfer initialization.", DefaultTcpPort)]
		public int TcpPort
		{
			get { return DictionaryExtensions.GetInt32Value(this, "aspera-tcp-port", DefaultTcpPort); }
			set { this["aspera-tcp-port"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the remote destination path where all test connection zero-byte files are transferred.
		/// </summary>
		[ConfigurationDocAttribute("aspera-testconnection-destination-path", "The remote destination path where all test connection zero-byte files are transferred.", DefaultTestConnectionDestinationPath)]
		public string TestConnectionDestinationPath
		{
			get { return DictionaryExtensions.GetStringValue(this, "aspera-testconnection-destination-path", DefaultTestConnectionDestinationPath); }
			set { this["aspera-testconnection-destination-path"] = value; }
		}

		/// <summary>
		/// Gets or sets the UDP start port range used for transferring data.
		/// The default is 33001. 
		/// </summary>
		[ConfigurationDocAttribute("aspera-udp-port-start-range", "The UDP start port range used for transferring data.", DefaultUdpPortStartRange)]
		public int UdpPortStartRange
		{
			get { return DictionaryExtensions.GetInt32Value(this, "aspera-udp-port-start-range", DefaultUdpPortStartRange); }
			set { this["aspera-udp-port-start-range"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the UDP end port range used for transferring data.
		/// The default is 33050. 
		/// </summary>
		[ConfigurationDocAttribute("aspera-udp-port-end-range", "The UDP end port range used for transferring data.", DefaultUdpPortEndRange)]
		public int UdpPortEndRange
		{
			get
			{
				return DictionaryExtensions.GetInt32Value(
					this,
					"aspera-udp-port-end-range",
					DefaultUdpPortEndRange);
			}

			set { this["aspera-udp-port-end-range"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the number of threads the Aspera receiver uses to write the file contents to the destination disk drive.
		/// It takes effect on both client and server, when acting as a receiver.
		/// The default of zero causes the Aspera receiver to use its internal default, which may vary
		/// by operating system. This is a performance-tuning parameter for an Aspera receiver.
		/// The default is <see cref="DefaultWriteThreadCount"/>.
		/// </summary>
		[ConfigurationDocAttribute("aspera-write-threadcount", "The number of threads the Aspera receiver uses to write the file contents to the destination disk drive. " +
			"It takes effect on both client and server, when acting as a receiver. " +
			"The default of zero causes the Aspera receiver to use its internal default, which " +
			"may vary by operating system. This is a performance-tuning parameter for an Aspera receiver.", DefaultWriteThreadCount)]
		public int WriteThreadCount
		{
			get { return DictionaryExtensions.GetInt32Value(this, "aspera-write-threadcount", DefaultWriteThreadCount); }
			set { this["aspera-write-threadcount"] = value.ToString(); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the current transfer will use Stable or Experimental version of ascp.exe.
		/// The default is <see cref="AscpVersion.Stable"/>.
		/// </summary>
		[ConfigurationDocAttribute("ascp-version", "Dictates should Ascp be used in Stable or Experimental version", DefaultAscpVersion)]
		public AscpVersion AscpClientVersion
		{
			get { return DictionaryExtensions.GetEnumValue<AscpVersion>(this, "ascp-version", DefaultAscpVersion); }
			// The enum is stored as is rather than as a string, unlike the other settings.
			set { this["ascp-version"] = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether Ascp4 is used instead of Ascp.
		/// </summary>
		[ConfigurationDocAttribute("use-ascp4", "Dictates should Ascp or Ascp4 be used", DefaultUseAscp4)]
		public bool UseAscp4
		{
			get
			{
				return DictionaryExtensions.GetBooleanValue(
					this,
					"use-ascp4",
					DefaultUseAscp4);
			}

			// The boolean is stored as is rather than as a string, unlike the other boolean
			// settings.
			set { this["use-ascp4"] = value; }
		}

		/// <summary>
		/// Gets or sets the datagram size for fasp to use.
		/// </summary>
		[ConfigurationDocAttribute("aspera-datagram-size",
			"Specify the datagram size(MTU) for fasp to use." +
			"Otherwise fasp will automatically use the detected path MTU." +
			"Default: 0(use detected)", 
			DefaultDatagramSize)]
		public int DatagramSize
		{
			get
			{
				int datagramValue =
					DictionaryExtensions.GetInt32Value(
						this,
						"aspera-datagram-size",
						DefaultDatagramSize);

				// The getter validates too, so a bad value placed straight in the dictionary under
				// this key throws on read rather than reaching fasp.
				ValidateDatagramSize(datagramValue);
				return datagramValue;
			}

			set
			{
				// Validation runs before the store, so an out-of-range value throws and leaves the
				// previous value in place.
				ValidateDatagramSize(value);
				this["aspera-datagram-size"] = value.ToString();
			}
		}

		/// <summary>
		/// Validates datagram value.
		/// </summary>
		/// <param name="datagramValue">Respective datagram value.</param>
		private static void ValidateDatagramSize(int datagramValue)
		{
			// Zero means use the server-detected size and bypasses the range check.
			if (datagramValue == 0)
			{
				return;
			}

			// The allowed range is 296 to 10000 inclusive; for example 295 and 10001 throw, while
			// 296 and 10000 pass.
			if (datagramValue < FaspMinAllowedDatagramValue ||
			    datagramValue > FaspMaxAllowedDatagramValue)
			{
				throw new ArgumentOutOfRangeException(
					string.Format(AsperaStrings.DatagramOutOfRangeMessage,
						FaspMinAllowedDatagramValue,
						FaspMaxAllowedDatagramValue));
			}
		}

		/// <summary>
		/// Populates the information.
		/// </summary>
		/// <param name="info">
		/// The information.
		/// </param>
		/// <param name="context">
		/// The context.
		/// </param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Initializes the object.
		/// </summary>
		private void Initialize()
		{
			// Account values are reset to empty strings, which GetSerializedCredential treats as
			// missing, so the serialized credential path is skipped until they are set.
			this.AccountPassword = string.Empty;
			this.AccountUserName = string.Empty;
			// Every configuration built through Initialize carries this fixed client ID together
			// with the Aspera client type.
			this.ClientId = new Guid("812A70A5-7311-46CC-BE53-07BB8C5F9A7D");
			this.Client = WellKnownTransferClient.Aspera;
			this.CreateDirectories = DefaultCreateDirectories;  
			this.DocRootLevels = DefaultDocRootLevels;
			this.EncryptionCipher = DefaultEncryptionCipher;
			this.FaspDebugEnabled = DefaultFaspDebugEnabled;
			// Setting Host to null stores a null value under aspera-host, so the key is present
			// but parses to no host.
			this.Host = null;
			this.MetaThreadCount = DefaultMetaThreadCount;

			// We need always to overwrite partial files and not create multiple name.ext instances of the same file.
			this.OverwritePolicy = DefaultOverwritePolicy;
			this.PartialFileSuffix = DefaultPartialFileSuffix;
			this.Policy = DefaultPolicy;
			this.ReadThreadCount = DefaultReadThreadCount;
			this.ResumeCheck = DefaultResumeCheck;
			this.SaveBeforeOverwriteEnabled = DefaultSaveBeforeOverwriteEnabled;
			this.ScanThreadCount = DefaultScanThreadCount;
			this.SshPassphrase = null;
			this.SshPrivateKeyFile = null;
			this.SecurityToken = string.Empty;
			this.TcpPort = DefaultTcpPort;
			this.TestConnectionDestinationPath = DefaultTestConnectionDestinationPath;
			// Both ends of the UDP range get their defaults, 33001 to 33050, which is 50 ports
			// starting at the TCP port value.
			this.UdpPortEndRange = DefaultUdpPortEndRange;
			this.UdpPortStartRange = DefaultUdpPortStartRange;
			this.WriteThreadCount = DefaultWriteThreadCount;
		}
	}
}
