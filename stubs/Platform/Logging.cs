// Stands in for the platform's logging framework (Relativity.Logging): template messages written to standard error.
using System;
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

	/// <summary>The process-wide logger; never null (a text logger until Bootstrapper.InitAppDomain names the application).</summary>
	public static class Log
	{
		private static ILog _logger = new TextLogger("platform", null);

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

	/// <summary>
	/// Writes "time level [source] message" lines to standard error, filling {placeholders} in order, from the level
	/// named by env EDDS_LOG_LEVEL up (Verbose, Debug, Information, Warning (the default) or Error).
	/// </summary>
	public class TextLogger : ILog
	{
		private static readonly string[] Levels = { "Verbose", "Debug", "Information", "Warning", "Error" };
		private static readonly int MinimumLevel = Math.Max(0, Array.IndexOf(Levels, Environment.GetEnvironmentVariable("EDDS_LOG_LEVEL") ?? "Warning"));
		private readonly string _system;
		private readonly string _context;

		public TextLogger(string system, string context)
		{
			_system = system;
			_context = context;
		}

		public ILog ForContext<T>() { return new TextLogger(_system, typeof(T).Name); }
		public void LogVerbose(string messageTemplate, params object[] propertyValues) { Write(0, null, messageTemplate, propertyValues); }
		public void LogDebug(string messageTemplate, params object[] propertyValues) { Write(1, null, messageTemplate, propertyValues); }
		public void LogDebug(Exception exception, string messageTemplate, params object[] propertyValues) { Write(1, exception, messageTemplate, propertyValues); }
		public void LogInformation(string messageTemplate, params object[] propertyValues) { Write(2, null, messageTemplate, propertyValues); }
		public void LogWarning(string messageTemplate, params object[] propertyValues) { Write(3, null, messageTemplate, propertyValues); }
		public void LogError(string messageTemplate, params object[] propertyValues) { Write(4, null, messageTemplate, propertyValues); }
		public void LogError(Exception exception, string messageTemplate, params object[] propertyValues) { Write(4, exception, messageTemplate, propertyValues); }

		private void Write(int level, Exception exception, string messageTemplate, object[] propertyValues)
		{
			if (level < MinimumLevel)
			{
				return;
			}
			int i = 0;
			string message = Regex.Replace(messageTemplate ?? string.Empty, @"\{[^{}]+\}",
				m => propertyValues != null && i < propertyValues.Length ? Convert.ToString(propertyValues[i++]) : m.Value);
			Console.Error.WriteLine("{0:u} {1} [{2}] {3}{4}", DateTime.UtcNow, Levels[level], _context == null ? _system : _system + "/" + _context,
				message, exception == null ? string.Empty : " " + exception);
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
			Log.Logger = new TextLogger(string.Join("/", options.System, options.SubSystem, options.Application), null);
		}
	}
}
