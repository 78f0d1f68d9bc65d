using Relativity.Logging;

namespace Relativity.API
{
    /// <summary>
    /// Logginng factory is responsible for spawning IAPILog instances
    /// which wrap Relativity's ILog.
    /// </summary>
    public interface ILogFactory
    {
        /// <summary>
        /// Returns new instance of logger which can be used to log messages
        /// to Relativity's central message store or File system.
        /// </summary>
        /// <returns>New instance of logger</returns>
        IAPILog GetLogger();
    }
}
