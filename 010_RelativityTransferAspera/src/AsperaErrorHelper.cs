namespace Relativity.Transfer.Aspera
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;

	using Resources;

	using Dto;

	/// <summary>
	/// Provides methods for interacting with Aspera error codes.
	/// </summary>
	internal static class AsperaErrorHelper
	{
		/// <summary>
		/// Gets the default Aspera client error message.
		/// </summary>
		public static string DefaultErrorMessage => AsperaStrings.DefaultError;

		/// <summary>
		/// Indicates if the value is potentially a valid Aspera error code.
		/// </summary>
		/// <param name="error">The error code to check.</param>
		/// <returns>True if the code is valid; otherwise false.</returns>
		public static bool IsValidErrorCode(int error) => error > AsperaErrorCodes.NoError && error <= AsperaErrorCodes.UndefinedError;

		/// <summary>
		/// Indicates if the error code indicates a file not found error.
		/// </summary>
		/// <param name="error">The error code to check.</param>
		/// <returns>True if the code indicates a file not found; otherwise false.</returns>
		public static bool IsFileNotFoundErrorCode(int error) => error == AsperaErrorCodes.NoSuchFileError;

		/// <summary>
		/// Indicates if the error code indicates a file permissions error.
		/// </summary>
		/// <param name="error">The error code to check.</param>
		/// <returns>True if the code indicates a permissions issue; otherwise false.</returns>
		public static bool IsFilePermissionsErrorCode(int error) => error == AsperaErrorCodes.NoPermissionsError;

		/// <summary>
		/// Indicates if the error code indicates a bad path error.
		/// </summary>
		/// <param name="error">The error code to check.</param>
		/// <returns>True if the code indicates a bad path; otherwise false.</returns>
		public static bool IsBadPathErrorCode(int error) => error == AsperaErrorCodes.BadPathError;

		/// <summary>
		/// Indicates if the error code indicates a license error.
		/// </summary>
		/// <param name="error">The error code to check.</param>
		/// <returns>True if the code indicates a license error; otherwise false.</returns>
		public static bool IsLicenseError(int error)
		{
			// Negative codes and int.MaxValue are treated as "no code" rather than as license
			// errors, so callers can pass sentinel values without special handling.
			if (error < 0 || error == int.MaxValue)
			{
				return false;
			}

			// Only these four raw codes count as license errors; the check is by number, so it
			// does not follow any renumbering of the protocol enum.
			switch (error)
			{
				case 30:
				case 9:
				case 29:
				case 38:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Indicates if the error code indicates an authentication error.
		/// </summary>
		/// <param name="error">The error code to check.</param>
		/// <returns>True if the code indicates an authentication issue; otherwise false.</returns>
		public static bool IsAuthenticationError(int error)
		{
			// Same sentinel guard as the license check: negatives and int.MaxValue never count as
			// an authentication failure.
			if (error < 0 || error == int.MaxValue)
			{
				return false;
			}

			return error == (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_AUTH_FAILED;
		}

		/// <summary>
		/// Attempts to determine if the Aspera SDK exception is recoverable or not.
		/// </summary>
		/// <param name="exception">The exception to check.</param>
		/// <returns>True if the exception is fatal; otherwise false.</returns>
		public static bool IsFatalFaspException(global::Aspera.Transfer.FaspManagerException exception)
		{
			// The match is on message text, so this classification only holds while the SDK keeps
			// that exact wording; every other FaspManagerException is reported as recoverable.
			if (exception.Message.Contains("Transfer already completed"))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Indicates if an Aspera error encapsulates an error message intended for the client.
		/// </summary>
		/// <param name="error">The Aspera error code.</param>
		/// <returns>True if a standard Aspera error message could be returned; otherwise false.</returns>
		public static bool IsErrorMessageVisible(int error)
		{
			// Sentinel values never get a specific message and fall through to the default message
			// in GetErrorMessage.
			if (error < 0 || error == int.MaxValue)
			{
				return false;
			}

			// Only codes listed here reach the specific-message switch in GetErrorMessage; a code
			// mapped there but missing here still yields the default message.
			switch (error)
			{
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NO_SUCH_FILE:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NO_FILE_PERMISSIONS:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NOT_DIRECTORY:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_IS_DIRECTORY:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_RATE_EXCEEDED:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TRANSFER_TIMEOUT:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_CONNECTION:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_CONNECTION_TIMEOUT:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_CONNECTION_LOST:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_AUTH_FAILED:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NOT_REGULAR:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TOO_MANY_FILES:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_FILE_TOO_BIG:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NO_SPACE_LEFT:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_READ_ONLY:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_USER_CANCEL:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_NOT_FOUND:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_EXPIRED:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_OUT_OF_MEMORY:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_UNAUTHORIZED:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TO_REMOTE_DISK_READ:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TO_LOCAL_DISK_WRITE:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_FILE_AUTHORIZATION:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_ILLEGAL:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_DATA_TRANSFER_TIMEOUT:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_BAD_PATH:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_ALREADY_EXISTS:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_STAT_FAILED:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_UDP_INIT_SETUP:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_HTTP_OPEN:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_PATH_TOO_LONG:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_ILLEGAL_CHARACTER_IN_NAMES:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Builds the display error message from an Aspera error DTO and a client message.
		/// </summary>
		/// <param name="dto">The error returned by an Aspera event.</param>
		/// <param name="message">The client message to convert.</param>
		/// <returns>The error message displayed to the user.</returns>
		public static string GetDisplayErrorMessage(AsperaErrorDto dto, string message)
		{
			// With no DTO the client message is returned as-is, without the trailing-period
			// normalization applied below.
			if (dto == null)
			{
				return message;
			}

			string displayMessage = message;

			// Normalizing before each append keeps every segment ending in a period, e.g. "Failed"
			// + user message "denied" + reason "x" gives "Failed. Aspera user message: denied.
			// Aspera reason: x."
			NormalizeAsperaErrorDtoMessage(ref displayMessage);

			if (!string.IsNullOrEmpty(dto.UserMessage))
			{
				displayMessage += string.Format(CultureInfo.CurrentCulture, " Aspera user message: {0}", dto.UserMessage);
			}

			NormalizeAsperaErrorDtoMessage(ref displayMessage);

			if (!string.IsNullOrEmpty(dto.Reason))
			{
				displayMessage += string.Format(CultureInfo.CurrentCulture, " Aspera reason: {0}", dto.Reason);
			}

			NormalizeAsperaErrorDtoMessage(ref displayMessage);

			return displayMessage;
		}

		/// <summary>
		/// Converts the exception stats of an Aspera manager event into an exception message string.
		/// </summary>
		/// <param name="stats">The exception statistics returned by an Aspera exception event.</param>
		/// <returns>The error message displayed to the user.</returns>
		public static string GetDisplayErrorMessage(global::Aspera.Transfer.SessionStats stats)
		{
			// The description is passed in here and also appended as details, so the same text can
			// appear in both the mapped message and the "Details:" suffix.
			string errorMessage = GetErrorMessage(stats.ErrorCode, stats.ErrorDescription);

			if (!string.IsNullOrEmpty(stats.ErrorDescription))
			{
				errorMessage += string.Format(CultureInfo.CurrentCulture, " Details: {0}", stats.ErrorDescription);
			}

			return errorMessage;
		}

		/// <summary>
		/// Converts an Aspera error code into an error message string.
		/// </summary>
		/// <param name="error">The Aspera error code.</param>
		/// <param name="errorDescription">The error message description provided by Aspera.</param>
		/// <returns>The default error message if the code is unknown; otherwise a non-null message. </returns>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This is done to provide enhanced error messaging.")]
		public static string GetErrorMessage(int error, string errorDescription)
		{
			// This repeats the guard in IsErrorMessageVisible, so sentinel codes return the
			// default message before any lookup.
			if (error < 0 || error == int.MaxValue)
			{
				return DefaultErrorMessage;
			}

			// Codes outside the visible set return the default message, so several cases below
			// (for example CONFIG, INTERNAL, USAGE) only take effect if they are added to
			// IsErrorMessageVisible.
			if (!IsErrorMessageVisible(error))
			{
				return DefaultErrorMessage;
			}

			switch (error)
			{
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_ALREADY_EXISTS:
					return AsperaStrings.AlreadyExistsError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_AMBIGUOUS_TARGET:
					return AsperaStrings.AmbiguousTargerError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_AUTH_FAILED:
					return AsperaStrings.AuthenticationError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_FILE_AUTHORIZATION:
					return AsperaStrings.AuthorizationError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_CONFIG:
					return AsperaStrings.BadConfigurationError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_BAD_PATH:
					return AsperaStrings.BadPathError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_BW_MEASUREMENT:
					return AsperaStrings.BandwidthMeasurementError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_CONNECTION:
					return AsperaStrings.ConnectionError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_CONNECTION_LOST:
					return AsperaStrings.ConnectionLostError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_CONNECTION_TIMEOUT:
					return AsperaStrings.ConnectionTimeoutError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_DATA_TRANSFER_TIMEOUT:
					return AsperaStrings.DataTransferTimeoutError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TO_REMOTE_DISK_READ:
					return AsperaStrings.DiskReadError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TO_LOCAL_DISK_WRITE:
					return AsperaStrings.DiskWriteError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_FILE_DECRYPTION:
					return AsperaStrings.FileDecryptionError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_FILE_ENCRYPTION:
					return AsperaStrings.FileEncryptionError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_PATH_TOO_LONG:
					return AsperaStrings.FilePathTooLongError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_FILE_TABLE_OVERFLOW:
					return AsperaStrings.FileTableOverflowError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_FILE_TOO_BIG:
					return AsperaStrings.FileTooBigError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_ASCP:
					return AsperaStrings.GenericAscpError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_FASP_PROTO:
					return AsperaStrings.GenericFaspProtocolError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_HTTP_OPEN:
					return AsperaStrings.HttpConnectionError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_ILLEGAL_CHARACTER_IN_NAMES:
					return AsperaStrings.IllegalCharsInPathError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_INSECURE:
					return AsperaStrings.InsecureConnectionError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_INTERNAL:
					return AsperaStrings.InternalError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_IS_DIRECTORY:
					return AsperaStrings.IsDirectoryError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_DUP:
					return AsperaStrings.LicenseDuplicateError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_EXPIRED:
					return AsperaStrings.LicenseExpiredError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_ILLEGAL:
					return AsperaStrings.LicenseIllegalError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_NOT_FOUND:
					return AsperaStrings.LicenseNotFoundError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_RATE_EXCEEDED:
					return AsperaStrings.LicenseRateExceededError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NO_FILE_PERMISSIONS:
					// The engine reports this condition under the permissions code; an exact,
					// case-sensitive match on the description switches the message to out of
					// space.
					return string.Equals(errorDescription, AsperaStrings.ThereIsNotEnoughtSpaceError) ? AsperaStrings.NoSpaceLeftError : AsperaStrings.NoPermissionsError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NO_SPACE_LEFT:
					return AsperaStrings.NoSpaceLeftError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NO_SUCH_FILE:
					return AsperaStrings.NoSuchFileError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NOT_DIRECTORY:
					return AsperaStrings.NotDirectoryError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NOTHING:
					return AsperaStrings.NothingError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NOT_REGULAR:
					return AsperaStrings.NotRegularError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_OUT_OF_MEMORY:
					return AsperaStrings.OutOfMemoryError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_PEER_ABORTED_SESSION:
					return AsperaStrings.PeerAbortedSessionError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_READ_ONLY:
					return AsperaStrings.ReadOnlyFileSystemError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_RECEIVER_RECV:
					return AsperaStrings.ReceiverReceiveError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_RECEIVER_SEND:
					return AsperaStrings.ReceiverSendError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_SOCK_SETUP:
					return AsperaStrings.SocketSetupError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_SOME_FILES:
					return AsperaStrings.SomeFilesError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_START_VALIDATION:
					return AsperaStrings.StartValidationError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_STAT_FAILED:
					return AsperaStrings.StatFailsError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_STOP_VALIDATION:
					return AsperaStrings.StopValidationError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_THREAD_SPAWN:
					return AsperaStrings.ThreadSpawnError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_THRESHOLD_VALIDATION:
					return AsperaStrings.ThresholdValidationError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TOO_MANY_FILES:
					return AsperaStrings.TooManyFilesOpenError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TRANSFER:
					return AsperaStrings.TransferError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TRANSFER_TIMEOUT:
					return AsperaStrings.TransferTimeoutError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_UDP_INIT_SETUP:
					return AsperaStrings.UdpInitiationError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_UNAUTHORIZED:
					return AsperaStrings.UnauthorizedError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_UNDEFINED:
					return AsperaStrings.UndefinedError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_USAGE:
					return AsperaStrings.UsageError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_USER_CANCEL:
					return AsperaStrings.UserCancelError;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_VLINKS:
					return AsperaStrings.VLinkError;
				default:
					return AsperaStrings.DefaultError;
			}
		}

		/// <summary>
		/// Converts a potential Aspera error code and description into recognized issue attributes.
		/// </summary>
		/// <param name="errorCode">The code to convert.</param>
		/// <param name="errorDescription">The extended error code description.</param>
		/// <param name="configuration">The Client configuration.</param>
		/// <returns>The recognized attributes.</returns>
		public static IssueAttributes GetIssueAttributes(int? errorCode, string errorDescription, ClientConfiguration configuration)
		{
			// A null code is treated as 0 and, unless 0 matches a case here, yields
			// IssueAttributes.None.
			switch (errorCode ?? 0)
			{
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TRANSFER_TIMEOUT:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_CONNECTION_TIMEOUT:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_DATA_TRANSFER_TIMEOUT:
					return IssueAttributes.Io | IssueAttributes.Timeout;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_ALREADY_EXISTS:
					return IssueAttributes.Overwrite;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NO_SUCH_FILE:
					return IssueAttributes.FileNotFound | IssueAttributes.Io;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_AUTH_FAILED:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_UNAUTHORIZED:
					return IssueAttributes.Authentication;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NO_FILE_PERMISSIONS:
					// The same description test as GetErrorMessage, so message and attributes
					// agree: out of space is always fatal, whatever the permission-retry setting
					// is.
					if (string.Equals(errorDescription, AsperaStrings.ThereIsNotEnoughtSpaceError))
					{
						return IssueAttributes.Fatal | IssueAttributes.StorageOutOfSpace;
					}

					// Whether permission errors are retried depends on configuration; without the
					// Fatal flag the issue is left retryable.
					return configuration.PermissionErrorsRetry
						? IssueAttributes.Permissions
						: IssueAttributes.Permissions | IssueAttributes.Fatal;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_BAD_PATH:
					// Bad-path errors follow the same rule, controlled by their own configuration
					// flag.
					return configuration.BadPathErrorsRetry
						? IssueAttributes.InvalidPath
						: IssueAttributes.InvalidPath | IssueAttributes.Fatal;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TO_REMOTE_DISK_READ:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_TO_LOCAL_DISK_WRITE:
					return IssueAttributes.Io | IssueAttributes.ReadWrite;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_PATH_TOO_LONG:
					// Long paths and illegal characters are always fatal, because retrying the
					// same path cannot succeed.
					return IssueAttributes.LongPath | IssueAttributes.Fatal;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_ILLEGAL_CHARACTER_IN_NAMES:
					return IssueAttributes.InvalidCharacters | IssueAttributes.Fatal;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_DUP:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_RATE_EXCEEDED:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_NOT_FOUND:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_EXPIRED:
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_LICENSE_ILLEGAL:
					// License errors carry no Fatal flag here, so any fatal handling for them is
					// left to the caller.
					return IssueAttributes.License;
				case (int)Errors.Aspera_Ascp_Protocol_Error_Code.PROTOCOL_ERR_NO_SPACE_LEFT:
					return IssueAttributes.Io | IssueAttributes.StorageOutOfSpace;
				default:
					return IssueAttributes.None;
			}
		}

		/// <summary>
		/// Normalizes the provided error message, enforcing a terminating period, stripping whitespace from the end.
		/// </summary>
		/// <param name="message">The error message to normalize.</param>
		private static void NormalizeAsperaErrorDtoMessage(ref string message)
		{
			// Trailing whitespace is trimmed first so that "text. " is seen as already ending with
			// a period and gets no second one.
			message = message.TrimEnd();

			if (!message.EndsWith(".", StringComparison.OrdinalIgnoreCase))
			{
				message += ".";
			}
		}
	}
}
