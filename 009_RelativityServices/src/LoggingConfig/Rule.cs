namespace Relativity.Services.LoggingConfig
{
	using System.Collections.Generic;

	/// <summary>
	/// Represents a logging rule
	/// </summary>
	public class Rule
	{
		/// <summary>
		/// Gets or sets the rule identifier.
		/// </summary>
		/// <value>The rule identifier.</value>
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
		/// Gets or sets the logging level.
		/// </summary>
		/// <value>The logging level.</value>
		public string LoggingLevel { get; set; }

		/// <summary>
		/// Gets or sets the sinks.
		/// </summary>
		/// <value>The sinks.</value>
		public List<string> Sinks { get; set; }
	}
}
