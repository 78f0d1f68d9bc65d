namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Defines result of a conenction check.
	/// </summary>
	public interface IConnectionCheckResult
	{
		/// <summary>
		/// Returns the client id.
		/// </summary>
		Guid ClientId { get; }

		/// <summary>
		/// Returns whether connection check passes.
		/// </summary>
		bool IsSuccessful { get; }

		/// <summary>
		/// Gets the overall message returned from the connection check.
		/// </summary>
		string Message { get; }

		/// <summary>
		/// Provides a dictionary of health check detail.
		/// </summary>
		IDictionary<string, object> HealthCheckDetail { get; }

	}
}
