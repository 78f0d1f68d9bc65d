namespace Relativity.Services.Objects.Models
{
	/// <summary>
	/// Represents an event handler status in response to a supported event execution.
	/// </summary>
	public class EventHandlerStatus
	{
		/// <summary>
		/// Outcome reported by a single event handler, with an optional message.
		/// </summary>
		public bool Success
		{
			get;
			set;
		}
		public string Message
		{
			get;
			set;
		}
	}
}
