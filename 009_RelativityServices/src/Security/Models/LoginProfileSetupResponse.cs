using System.Collections.Generic;

namespace Relativity.Services.Security.Models
{
	/// <summary>
	/// Signals the result of a call made to set up a login profile.
	/// </summary>
	public class LoginProfileSetupResponse
	{
		/// <summary>
		/// Signals whether or not the login profile setup completed without any errors.
		/// </summary>
		public bool       Success { get; private set; }
		/// <summary>
		/// Contains a list of errors if the <see cref="Success"/> parameter is false.
		/// </summary>
		public List<string> Errors  { get; private set; }

		/// <summary>
		/// Private, so every instance comes from Successful or Failed and Success always matches
		/// the kind of result.
		/// </summary>
		private LoginProfileSetupResponse(bool success, List<string> errors)
		{
			Success = success;
			Errors  = errors;
		}

		/// <summary>
		/// Constructs a new instance of LoginProfileSetupResponse reporting a successful login profile setup.
		/// </summary>
		/// <returns></returns>
		public static LoginProfileSetupResponse Successful()
		{
			// A fresh empty list, never null, so callers can enumerate Errors without a check.
			return new LoginProfileSetupResponse(true, new List<string>());
		}

		/// <summary>
		/// Constructs a new instance of LoginProfileSetupResponse reporting a login profile setup failure.
		/// </summary>
		/// <returns></returns>
		public static LoginProfileSetupResponse Failed(List<string> errors)
		{
			// The list is stored as given, not copied, so later changes by the caller show through
			// and null stays null.
			return new LoginProfileSetupResponse(false, errors);
		}
	}
}
