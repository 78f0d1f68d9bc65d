using Relativity.Logging;

namespace Relativity.API
{
	/// <summary>
	/// IAPILog over the platform's ILog.
	/// </summary>
	public class APILog : IAPILog
	{
		private readonly ILog _log;

		public APILog(ILog log)
		{
			_log = log;
		}
	}
}
