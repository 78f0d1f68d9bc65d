namespace Relativity.Transfer.Aspera
{
	using global::Aspera.Transfer;

	/// <summary>
	/// Classifies the error a FASP session ended with.
	/// </summary>
	internal static class AsperaErrorStatistics
	{
		/// <summary>
		/// Indicates whether the session error can't be cured by running the session again: a license,
		/// authentication, authorization, configuration or usage error, or a cancellation by the user.
		/// </summary>
		/// <param name="statistics">The session statistics.</param>
		/// <returns>True if the session error is fatal; otherwise false.</returns>
		public static bool IsFatal(SessionStats statistics)
		{
			if (statistics == null)
			{
				return false;
			}

			int code = statistics.ErrorCode;
			switch (code)
			{
				case AsperaErrorCodes.UnauthorizedError:
				case AsperaErrorCodes.AuthorizationError:
				case AsperaErrorCodes.BadConfigurationError:
				case AsperaErrorCodes.UsageError:
				case AsperaErrorCodes.UserCancelError:
					return true;
				default:
					return AsperaErrorHelper.IsLicenseError(code) || AsperaErrorHelper.IsAuthenticationError(code);
			}
		}
	}
}
