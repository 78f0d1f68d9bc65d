using System.Collections.Generic;
using System.Threading.Tasks;
using Relativity.Kepler.Services;
using Relativity.Kepler.Services.Audit;

namespace Relativity.Services.LoggingConfig
{
	/// <summary>
	/// Provides methods for managing logging sinks for the Relativity.Logging.LogManager.
	/// Methods of the LoggingSinkManager will generally only be used by a system administrator.
	/// </summary>
	[WebService("Logging Sink Manager")]
	[ServiceAudience(Audience.Private)]
	public interface ILoggingSinkManager : System.IDisposable
	{
		/// <summary>
		/// Retrieves all of the current logging sinks.
		/// </summary>
		/// <returns>All current logging sinks.</returns>
		Task<ICollection<Sink>> GetAllAsync();

		/// <summary>
		/// Creates a new File Sink.
		/// </summary>
		/// <param name="name">The name of the Sink that will be created.</param>
		/// <param name="logFileLocation">The file system path indicating where log file(s) will be created.</param>
		/// <param name="maxFileSize">The maximum size of any one of the log files (before a new one is created).</param>
		Task CreateFileSinkAsync(string name, string logFileLocation, int maxFileSize);

		/// <summary>
		/// Creates a new DataGrid Sink.
		/// </summary>
		/// <param name="name">The name of the Sink that will be created.</param>
		/// <param name="dataGridEndPoint">The end point URL for the Relativity DataGrid Service.</param>
		Task CreateDataGridSinkAsync(string name, string dataGridEndPoint);

		/// <summary>
		/// Creates a new SQL Sink.
		/// </summary>
		/// <param name="name">The name of the Sink that will be created.</param>
		/// <param name="connectionString">The database connection string.</param>
		/// <param name="tableName">The name of the table log statements will be written to.</param>
		Task CreateSqlSinkAsync(string name, string connectionString, string tableName);

		/// <summary>
		/// Creates a new Logentries Sink.
		/// </summary>
		/// <param name="name">The name of the Sink that will be created.</param>
		/// <param name="token">The log token to use for your account.</param>
		Task CreateLogentriesSinkAsync(string name, string token);
	}
}
