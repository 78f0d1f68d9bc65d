using System.Collections.Generic;

namespace Relativity.Services.Security.Models
{
	public class BulkInvitationResponse
	{
		/// <summary>
		/// A null errors argument throws ArgumentNullException from the List constructor; callers
		/// should pass an empty list for no errors.
		/// </summary>
		public BulkInvitationResponse(bool success, List<UserInviteError> errors)
		{
			this.Success = success;
			
			// We defensively copy an enumerable that is passed by this constructor to
			// ensure the elements cannot be modified after creation.
			this.Errors = new List<UserInviteError>(errors);
		}
		
		public bool Success { get; private set; }
		public List<UserInviteError> Errors { get; private set; }
	}
}
