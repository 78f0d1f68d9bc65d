namespace Relativity.Services.LoggingConfig
{
	/// <summary>
	/// Represents a logging configuration
	/// </summary>
	public class Configuration
	{
		/// <summary>
		/// Gets or sets the configuration identifier.
		/// </summary>
		/// <value>The configuration identifier.</value>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the display order.
		/// </summary>
		/// <value>The order.</value>
		public int Order { get; set; }

		/// <summary>
		/// Gets or sets the name of the machine.
		/// </summary>
		/// <value>The name of the machine.</value>
		public string MachineName { get; set; }

		/// <summary>
		/// Gets or sets the system.
		/// </summary>
		/// <value>The system.</value>
		public string System { get; set; }

		/// <summary>
		/// Gets or sets the sub system.
		/// </summary>
		/// <value>The sub system.</value>
		public string SubSystem { get; set; }

		/// <summary>
		/// Gets or sets the application.
		/// </summary>
		/// <value>The application.</value>
		public string Application { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether logging is enabled for this configuration.
		/// </summary>
		/// <value><c>true</c> if logging; otherwise, <c>false</c>.</value>
		public bool LoggingEnabled { get; set; }
	}
}
