/*
 * Password login settings for one user: email, invalid attempt count, enabled and reset flags,
 * whether the user may change the password, expiry in days and as a date, and two-factor mode and
 * info.
 */
using System;

namespace Relativity.Services.Security.Models
{
	public class PasswordMethod
	{
		public string         Email                          { set; get; }
		public int            InvalidLoginAttempts           { set; get; }
		public bool           IsEnabled                      { set; get; }
		public bool           MustResetPasswordOnNextLogin   { set; get; }
		public bool           UserCanChangePassword          { set; get; }
		public int            PasswordExpirationInDays       { get; set; }
		public DateTime       PasswordExpires                { get; set; }
		public string         TwoFactorInfo                  { get; set; }
		public TwoFactorMode  TwoFactorMode                  { get; set; }
	}
}
