namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// Represents the log the transfer API writes to. Every message is a template with property values.
	/// </summary>
	public interface ITransferLog
	{
		void LogDebug(string messageTemplate, params object[] propertyValues);

		void LogDebug(Exception exception, string messageTemplate, params object[] propertyValues);

		void LogInformation(string messageTemplate, params object[] propertyValues);

		void LogInformation(Exception exception, string messageTemplate, params object[] propertyValues);

		void LogWarning(string messageTemplate, params object[] propertyValues);

		void LogWarning(Exception exception, string messageTemplate, params object[] propertyValues);

		void LogError(string messageTemplate, params object[] propertyValues);

		void LogError(Exception exception, string messageTemplate, params object[] propertyValues);
	}
}
