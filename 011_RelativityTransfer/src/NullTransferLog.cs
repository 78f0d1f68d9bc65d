/*
 * Gives callers an ITransferLog that does nothing, so code that needs a log can run without one
 * configured; each overload has an empty body.
 */
namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// A transfer log that discards every message.
	/// </summary>
	public sealed class NullTransferLog : ITransferLog
	{
		/// <summary>
		/// Arguments are never formatted or read, so a malformed template or a null value raises no
		/// error here.
		/// </summary>
		public void LogDebug(string messageTemplate, params object[] propertyValues)
		{
		}

		public void LogDebug(Exception exception, string messageTemplate, params object[] propertyValues)
		{
		}

		public void LogInformation(string messageTemplate, params object[] propertyValues)
		{
		}

		public void LogInformation(Exception exception, string messageTemplate, params object[] propertyValues)
		{
		}

		public void LogWarning(string messageTemplate, params object[] propertyValues)
		{
		}

		public void LogWarning(Exception exception, string messageTemplate, params object[] propertyValues)
		{
		}

		public void LogError(string messageTemplate, params object[] propertyValues)
		{
		}

		public void LogError(Exception exception, string messageTemplate, params object[] propertyValues)
		{
		}
	}
}
