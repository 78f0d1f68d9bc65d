/*
 * Supplies API loggers wrapping the static Relativity logger.
 */
using Relativity.API;
using Relativity.Logging;

namespace Relativity.CustomPages
{
	class LogFactory : ILogFactory
	{
		public IAPILog GetLogger()
		{
			return new APILog(Relativity.Logging.Log.Logger);
		}
	}
}
