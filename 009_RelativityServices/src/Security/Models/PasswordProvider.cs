/*
 * Password provider policy: length bounds, default values for maximum password age and user change
 * permission, email recovery with a request limit, history size, maximum invalid login attempts
 * and an additional work factor.
 */
namespace Relativity.Services.Security.Models
{
	public class PasswordProvider
	{
		public string           Name                                { set; get; }
		public bool             IsEnabled                           { set; get; }
		public int              MinimumPasswordLength               { set; get; }
		public int              MaximumPasswordLength               { set; get; }
		public int              MaximumPasswordAgeInDaysDefaultValue { set; get; }
		public bool             UsersCanChangePasswordDefaultValue  { set; get; }
		public bool             AllowEmailPasswordRecovery          { set; get; }
		public int              PasswordRecoveryRequestLimit        { set; get; }
		public int              MaximumPasswordHistory              { set; get; }
		public int              MaximumInvalidLoginAttempts         { set; get; }
		public int              AdditionalWorkFactor                { set; get; }
	}
}
