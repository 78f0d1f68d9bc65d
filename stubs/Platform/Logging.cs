// Stands in for the platform's logging framework (Relativity.Logging): template messages written to System.Diagnostics.Trace.
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Relativity.Logging
{
	public interface ILog
	{
		ILog ForContext<T>();
		void LogVerbose(string messageTemplate, params object[] propertyValues);
		void LogDebug(string messageTemplate, params object[] propertyValues);
		void LogDebug(Exception exception, string messageTemplate, params object[] propertyValues);
		void LogInformation(string messageTemplate, params object[] propertyValues);
		void LogWarning(string messageTemplate, params object[] propertyValues);
		void LogError(string messageTemplate, params object[] propertyValues);
		void LogError(Exception exception, string messageTemplate, params object[] propertyValues);
	}

	/// <summary>The process-wide logger; never null (a trace logger until Bootstrapper.InitAppDomain names the application).</summary>
	public static class Log
	{
		private static ILog _logger = new TraceLogger("Relativity", null);

		public static ILog Logger
		{
			get { return _logger; }
			set { _logger = value ?? new NullLogger(); }
		}
	}

	public class NullLogger : ILog
	{
		public ILog ForContext<T>() { return this; }
		public void LogVerbose(string messageTemplate, params object[] propertyValues) { }
		public void LogDebug(string messageTemplate, params object[] propertyValues) { }
		public void LogDebug(Exception exception, string messageTemplate, params object[] propertyValues) { }
		public void LogInformation(string messageTemplate, params object[] propertyValues) { }
		public void LogWarning(string messageTemplate, params object[] propertyValues) { }
		public void LogError(string messageTemplate, params object[] propertyValues) { }
		public void LogError(Exception exception, string messageTemplate, params object[] propertyValues) { }
	}

	/// <summary>Writes "level [source] message" lines to System.Diagnostics.Trace, filling {placeholders} in order.</summary>
	public class TraceLogger : ILog
	{
		private readonly string _system;
		private readonly string _context;

		public TraceLogger(string system, string context)
		{
			_system = system;
			_context = context;
		}

		public ILog ForContext<T>() { return new TraceLogger(_system, typeof(T).Name); }
		public void LogVerbose(string messageTemplate, params object[] propertyValues) { Write("VRB", null, messageTemplate, propertyValues); }
		public void LogDebug(string messageTemplate, params object[] propertyValues) { Write("DBG", null, messageTemplate, propertyValues); }
		public void LogDebug(Exception exception, string messageTemplate, params object[] propertyValues) { Write("DBG", exception, messageTemplate, propertyValues); }
		public void LogInformation(string messageTemplate, params object[] propertyValues) { Write("INF", null, messageTemplate, propertyValues); }
		public void LogWarning(string messageTemplate, params object[] propertyValues) { Write("WRN", null, messageTemplate, propertyValues); }
		public void LogError(string messageTemplate, params object[] propertyValues) { Write("ERR", null, messageTemplate, propertyValues); }
		public void LogError(Exception exception, string messageTemplate, params object[] propertyValues) { Write("ERR", exception, messageTemplate, propertyValues); }

		public static string Render(string messageTemplate, object[] propertyValues)
		{
			int i = 0;
			return Regex.Replace(messageTemplate ?? string.Empty, @"\{[^{}]+\}",
				m => propertyValues != null && i < propertyValues.Length ? Convert.ToString(propertyValues[i++]) : m.Value);
		}

		private void Write(string level, Exception exception, string messageTemplate, object[] propertyValues)
		{
			string source = _context == null ? _system : _system + "/" + _context;
			Trace.WriteLine(string.Format("{0:u} {1} [{2}] {3}{4}", DateTime.UtcNow, level, source,
				Render(messageTemplate, propertyValues), exception == null ? string.Empty : " " + exception));
		}
	}

	public class LoggerOptions
	{
		public string System { get; set; }
		public string SubSystem { get; set; }
		public string Application { get; set; }
		public string ConnectionString { get; set; }
	}

	public static class Bootstrapper
	{
		/// <summary>Makes the process-wide logger name the system, subsystem and application of the options.</summary>
		public static void InitAppDomain(LoggerOptions options)
		{
			Log.Logger = new TraceLogger(string.Join("/", options.System, options.SubSystem, options.Application), null);
		}
	}
}
