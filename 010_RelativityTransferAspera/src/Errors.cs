/*
 * Names the ascp protocol error codes. Each member takes its value from an AsperaErrorCodes
 * constant, so casting an integer code, such as a session's ErrorCode, to this enum gives a
 * readable name. Enum initializers must be compile-time constants, so every constant referenced
 * here has to stay a const. A code with no member here still casts, but it prints as its number.
 */
namespace Relativity.Transfer.Aspera
{
	/// <summary>
	/// The ascp protocol error codes by name; the values are the codes <see cref="AsperaErrorCodes"/> lists.
	/// </summary>
	internal static class Errors
	{
		// ReSharper disable InconsistentNaming
		public enum Aspera_Ascp_Protocol_Error_Code
		{
			/// <summary>
			/// Member names follow the ascp protocol names and need not match the constant names.
			/// For example, PROTOCOL_ERR_FILE_AUTHORIZATION takes AuthorizationError and
			/// PROTOCOL_ERR_TO_REMOTE_DISK_READ takes DiskReadError.
			/// </summary>
			PROTOCOL_ERR_FASP_PROTO = AsperaErrorCodes.GenericFaspProtocolError,
			PROTOCOL_ERR_ASCP = AsperaErrorCodes.GenericAscpError,
			PROTOCOL_ERR_AMBIGUOUS_TARGET = AsperaErrorCodes.AmbiguousTargerError,
			PROTOCOL_ERR_NO_SUCH_FILE = AsperaErrorCodes.NoSuchFileError,
			PROTOCOL_ERR_NO_FILE_PERMISSIONS = AsperaErrorCodes.NoPermissionsError,
			PROTOCOL_ERR_NOT_DIRECTORY = AsperaErrorCodes.NotDirectoryError,
			PROTOCOL_ERR_IS_DIRECTORY = AsperaErrorCodes.IsDirectoryError,
			/// <summary>
			/// AsperaErrorStatistics.IsFatal lists UsageError directly as fatal, along with
			/// UnauthorizedError, AuthorizationError, BadConfigurationError and UserCancelError.
			/// </summary>
			PROTOCOL_ERR_USAGE = AsperaErrorCodes.UsageError,
			/// <summary>
			/// IsFatal judges license codes as fatal only through AsperaErrorHelper.IsLicenseError,
			/// not through its own case list.
			/// </summary>
			PROTOCOL_ERR_LICENSE_DUP = AsperaErrorCodes.LicenseDuplicateError,
			PROTOCOL_ERR_LICENSE_RATE_EXCEEDED = AsperaErrorCodes.LicenseRateExceededError,
			PROTOCOL_ERR_INTERNAL = AsperaErrorCodes.InternalError,
			PROTOCOL_ERR_TRANSFER = AsperaErrorCodes.TransferError,
			PROTOCOL_ERR_TRANSFER_TIMEOUT = AsperaErrorCodes.TransferTimeoutError,
			PROTOCOL_ERR_CONNECTION = AsperaErrorCodes.ConnectionError,
			PROTOCOL_ERR_CONNECTION_TIMEOUT = AsperaErrorCodes.ConnectionTimeoutError,
			PROTOCOL_ERR_CONNECTION_LOST = AsperaErrorCodes.ConnectionLostError,
			PROTOCOL_ERR_RECEIVER_SEND = AsperaErrorCodes.ReceiverSendError,
			PROTOCOL_ERR_RECEIVER_RECV = AsperaErrorCodes.ReceiverReceiveError,
			/// <summary>
			/// AuthenticationError is likewise left to AsperaErrorHelper.IsAuthenticationError when
			/// IsFatal classifies a session.
			/// </summary>
			PROTOCOL_ERR_AUTH_FAILED = AsperaErrorCodes.AuthenticationError,
			PROTOCOL_ERR_NOTHING = AsperaErrorCodes.NothingError,
			PROTOCOL_ERR_NOT_REGULAR = AsperaErrorCodes.NotRegularError,
			PROTOCOL_ERR_FILE_TABLE_OVERFLOW = AsperaErrorCodes.FileTableOverflowError,
			PROTOCOL_ERR_TOO_MANY_FILES = AsperaErrorCodes.TooManyFilesOpenError,
			PROTOCOL_ERR_FILE_TOO_BIG = AsperaErrorCodes.FileTooBigError,
			PROTOCOL_ERR_NO_SPACE_LEFT = AsperaErrorCodes.NoSpaceLeftError,
			PROTOCOL_ERR_READ_ONLY = AsperaErrorCodes.ReadOnlyFileSystemError,
			PROTOCOL_ERR_SOME_FILES = AsperaErrorCodes.SomeFilesError,
			/// <summary>
			/// IsFatal counts a user cancellation as fatal, the same as the authorization and
			/// configuration codes.
			/// </summary>
			PROTOCOL_ERR_USER_CANCEL = AsperaErrorCodes.UserCancelError,
			PROTOCOL_ERR_LICENSE_NOT_FOUND = AsperaErrorCodes.LicenseNotFoundError,
			PROTOCOL_ERR_LICENSE_EXPIRED = AsperaErrorCodes.LicenseExpiredError,
			PROTOCOL_ERR_SOCK_SETUP = AsperaErrorCodes.SocketSetupError,
			PROTOCOL_ERR_OUT_OF_MEMORY = AsperaErrorCodes.OutOfMemoryError,
			PROTOCOL_ERR_THREAD_SPAWN = AsperaErrorCodes.ThreadSpawnError,
			PROTOCOL_ERR_UNAUTHORIZED = AsperaErrorCodes.UnauthorizedError,
			PROTOCOL_ERR_TO_REMOTE_DISK_READ = AsperaErrorCodes.DiskReadError,
			PROTOCOL_ERR_TO_LOCAL_DISK_WRITE = AsperaErrorCodes.DiskWriteError,
			PROTOCOL_ERR_FILE_AUTHORIZATION = AsperaErrorCodes.AuthorizationError,
			PROTOCOL_ERR_LICENSE_ILLEGAL = AsperaErrorCodes.LicenseIllegalError,
			PROTOCOL_ERR_PEER_ABORTED_SESSION = AsperaErrorCodes.PeerAbortedSessionError,
			PROTOCOL_ERR_DATA_TRANSFER_TIMEOUT = AsperaErrorCodes.DataTransferTimeoutError,
			PROTOCOL_ERR_BAD_PATH = AsperaErrorCodes.BadPathError,
			PROTOCOL_ERR_ALREADY_EXISTS = AsperaErrorCodes.AlreadyExistsError,
			PROTOCOL_ERR_STAT_FAILED = AsperaErrorCodes.StatFailsError,
			PROTOCOL_ERR_UDP_INIT_SETUP = AsperaErrorCodes.UdpInitiationError,
			PROTOCOL_ERR_BW_MEASUREMENT = AsperaErrorCodes.BandwidthMeasurementError,
			PROTOCOL_ERR_VLINKS = AsperaErrorCodes.VLinkError,
			PROTOCOL_ERR_HTTP_OPEN = AsperaErrorCodes.HttpConnectionError,
			PROTOCOL_ERR_FILE_ENCRYPTION = AsperaErrorCodes.FileEncryptionError,
			PROTOCOL_ERR_FILE_DECRYPTION = AsperaErrorCodes.FileDecryptionError,
			/// <summary>
			/// The configuration error appears here under the name PROTOCOL_ERR_CONFIG, and IsFatal
			/// lists it as fatal.
			/// </summary>
			PROTOCOL_ERR_CONFIG = AsperaErrorCodes.BadConfigurationError,
			PROTOCOL_ERR_INSECURE = AsperaErrorCodes.InsecureConnectionError,
			PROTOCOL_ERR_START_VALIDATION = AsperaErrorCodes.StartValidationError,
			PROTOCOL_ERR_STOP_VALIDATION = AsperaErrorCodes.StopValidationError,
			PROTOCOL_ERR_THRESHOLD_VALIDATION = AsperaErrorCodes.ThresholdValidationError,
			PROTOCOL_ERR_PATH_TOO_LONG = AsperaErrorCodes.FilePathTooLongError,
			PROTOCOL_ERR_ILLEGAL_CHARACTER_IN_NAMES = AsperaErrorCodes.IllegalCharsInPathError,
			/// <summary>
			/// UndefinedError closes the list. Every member carries an explicit value, so
			/// reordering members changes no value.
			/// </summary>
			PROTOCOL_ERR_UNDEFINED = AsperaErrorCodes.UndefinedError
		}
	}
}
