namespace Relativity.Services.LoggingConfig
{
	/// <summary>
	/// Represents a sink
	/// </summary>
	public class Sink
	{
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }
	}
}
