namespace Relativity.Transfer.Aspera
{
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	///     This class describes error codes from docs.
	/// </summary>
	// ReSharper disable InconsistentNaming
	internal static class AsperaErrorCodes
	{
		/// <summary>
		///     No error
		/// </summary>
		public const int NoError = 0;

		/// <summary>
		///     Generic protocol error
		/// </summary>
		public const int GenericFaspProtocolError = 1;

		/// <summary>
		///     Aspera Docs error when opening an ASCP session
		/// </summary>
		public const int GenericAscpError = 2;

		/// <summary>
		///     An ambiguous target path was given, such as one that ends in a “/”
		/// </summary>
		public const int AmbiguousTargerError = 3;

		/// <summary>
		///     No such file or directory.
		/// </summary>
		public const int NoSuchFileError = 4;

		/// <summary>
		///     Insufficient file permissions for read/write operation
		/// </summary>
		public const int NoPermissionsError = 5;

		/// <summary>
		///     Not a directory
		/// </summary>
		public const int NotDirectoryError = 6;

		/// <summary>
		///     File is a directory
		/// </summary>
		public const int IsDirectoryError = 7;

		/// <summary>
		///     Wrong use of config file
		/// </summary>
		public const int UsageError = 8;

		/// <summary>
		///     The license file or key ID is already in use
		/// </summary>
		public const int LicenseDuplicateError = 9;

		/// <summary>
		///     The requested transfer rate exceeds the maximum rate the license permits
		/// </summary>
		public const int LicenseRateExceededError = 10;

		/// <summary>
		///     If you see this error message in the status window, the fasp transfer engine has encountered an unexpected
		///     error and been
		///     forced to quit.
		/// </summary>
		public const int InternalError = 11;

		/// <summary>
		///     Error encountered during transfer
		/// </summary>
		public const int TransferError = 12;

		/// <summary>
		///     Transfer timed out
		/// </summary>
		public const int TransferTimeoutError = 13;

		/// <summary>
		///     The remote endpoint could not be contacted
		/// </summary>
		public const int ConnectionError = 14;

		/// <summary>
		///     The remote peer did not respond to a dial on the TCP connection
		/// </summary>
		public const int ConnectionTimeoutError = 15;

		/// <summary>
		///     The underlying TCP connection is broken
		/// </summary>
		public const int ConnectionLostError = 16;

		/// <summary>
		///     Receiver had error in sending a response
		/// </summary>
		public const int ReceiverSendError = 17;

		/// <summary>
		///     Receiver received wrong message from sender
		/// </summary>
		public const int ReceiverReceiveError = 18;

		/// <summary>
		///     Unable to resolve identity or permissions.
		/// </summary>
		public const int AuthenticationError = 19;

		/// <summary>
		///     No files can be found to perform the transfer operation.
		/// </summary>
		public const int NothingError = 20;

		/// <summary>
		///     Source file is not a regular file
		/// </summary>
		public const int NotRegularError = 21;

		/// <summary>
		///     File table overflow error
		/// </summary>
		public const int FileTableOverflowError = 22;

		/// <summary>
		///     Too many files open on the system
		/// </summary>
		public const int TooManyFilesOpenError = 23;

		/// <summary>
		///     File too big
		/// </summary>
		public const int FileTooBigError = 24;

		/// <summary>
		///     There is not enough space on the destination disk to write the file
		/// </summary>
		public const int NoSpaceLeftError = 25;

		/// <summary>
		///     Cannot write to a read-only file system
		/// </summary>
		public const int ReadOnlyFileSystemError = 26;

		/// <summary>
		///     Some files failed to transfer properly.
		/// </summary>
		public const int SomeFilesError = 27;

		/// <summary>
		///     The user canceled the transfer.
		/// </summary>
		public const int UserCancelError = 28;

		/// <summary>
		///     The paid license file was not found
		/// </summary>
		public const int LicenseNotFoundError = 29;

		/// <summary>
		///     The license expired.
		/// </summary>
		public const int LicenseExpiredError = 30;

		/// <summary>
		///     Socket setup error.
		/// </summary>
		public const int SocketSetupError = 31;

		/// <summary>
		///     You have exhausted all memory
		/// </summary>
		public const int OutOfMemoryError = 32;

		/// <summary>
		///     Thread could not be spawned.
		/// </summary>
		public const int ThreadSpawnError = 33;

		/// <summary>
		///     Account is invalid or disabled on that server.
		/// </summary>
		public const int UnauthorizedError = 34;

		/// <summary>
		///     Disk read error.
		/// </summary>
		public const int DiskReadError = 35;

		/// <summary>
		///     Disk write error.
		/// </summary>
		public const int DiskWriteError = 36;

		/// <summary>
		///     The user does not have sufficient permissions to do the transfer.
		/// </summary>
		public const int AuthorizationError = 37;

		/// <summary>
		///     The license file is illegal
		/// </summary>
		public const int LicenseIllegalError = 38;

		/// <summary>
		///     Remote peer aborted session.
		/// </summary>
		public const int PeerAbortedSessionError = 39;

		/// <summary>
		///     The data transfer timed out. The underlying TCP connection is broken, but the remote endpoint is reachable
		/// </summary>
		public const int DataTransferTimeoutError = 40;

		/// <summary>
		///     Invalid symbol is used in the path to the file. Check whether it contains forbidden or invalid characters
		/// </summary>
		public const int BadPathError = 41;

		/// <summary>
		///     Generally, this error indicates that the destination path already exists with different permissions.
		/// </summary>
		public const int AlreadyExistsError = 42;

		/// <summary>
		///     File stat failed on a source file. Check whether the source file has valid name and corresponds to the chosen
		///     transfer
		///     policy
		/// </summary>
		public const int StatFailsError = 43;

		/// <summary>
		///     UDP Time out error. Check the configuration settings of the corporate firewall, anti-virus software, etc. to ensure
		///     UDP is
		///     open on port 33001. If the firewall cannot be configured to allow for UDP, the fallback configuration can be used,
		///     which uses
		///     TPC/SSH/HTTP.
		/// </summary>
		public const int UdpInitiationError = 44;

		/// <summary>
		///     The bandwidth measurement failed.
		/// </summary>
		public const int BandwidthMeasurementError = 45;

		/// <summary>
		///     (Internal) VLink unavailable for transfer
		/// </summary>
		public const int VLinkError = 46;

		/// <summary>
		///     Control connection failed (HTTP error).
		/// </summary>
		public const int HttpConnectionError = 47;

		/// <summary>
		///     File encryption error.
		/// </summary>
		public const int FileEncryptionError = 48;

		/// <summary>
		///     File encryption error.
		/// </summary>
		public const int FileDecryptionError = 49;

		/// <summary>
		///     A configuration parameter of the file transfer is incorrect.
		/// </summary>
		public const int BadConfigurationError = 50;

		/// <summary>
		///     There was an insecure connection.
		/// </summary>
		public const int InsecureConnectionError = 51;

		/// <summary>
		///     A validation pair must be configured together.
		/// </summary>
		public const int StartValidationError = 52;

		/// <summary>
		///     A validation pair must be configured together.
		/// </summary>
		public const int StopValidationError = 53;

		/// <summary>
		///     a validation end threshold must be greater than a validation start threshold.
		/// </summary>
		public const int ThresholdValidationError = 54;

		/// <summary>
		///     Path too long for file system. Check whether the path contains forbidden or invalid characters, whether the file
		///     root is correct, and
		///     ascp version is right for the system.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "long",
			Justification = "This is a well-known name.")]
		public const int FilePathTooLongError = 55;

		/// <summary>
		///     Invalid symbol is used in the path to the file. Check whether it contains forbidden or invalid characters
		/// </summary>
		public const int IllegalCharsInPathError = 56;

		/// <summary>
		///     If you see this error message in the status window, the fasp transfer engine has encountered an unexpected error
		///     and been
		///     forced to quit.
		/// </summary>
		public const int UndefinedError = 57;
	}
	// ReSharper restore InconsistentNaming
}
