namespace Relativity.Services.Notifications
{
	/// <summary>
	/// Message of the day get/set reference
	/// </summary>
	public class MOTDRef
	{
		/// <summary>
		/// The message displayed.
		/// </summary>
		public string Message { get; set; }

		/// <summary>
		/// Indicates if displaying the MOTD will start.
		/// </summary>
		public bool Enabled { get; set; }
	}
}
