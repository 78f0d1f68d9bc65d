namespace Relativity.Transfer
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Represents the result of a connection check.
	/// </summary>
	public class ConnectionCheckResult : IConnectionCheckResult
	{
		/// <summary>
		/// Initializes a new instance of the Relativity.Transfer.ConnectionCheckResult class.
		/// </summary>
		public ConnectionCheckResult() : this(new Dictionary<string, object>())
		{
		}

		/// <summary>
		/// Initializes a new instance of the Relativity.Transfer.ConnectionCheckResult class.
		/// </summary>
		/// <param name="healthCheckDetail">
		/// The information to include as health check details.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// Thrown when <paramref name="healthCheckDetail"/> is <see langword="null"/> .
		/// </exception>
		public ConnectionCheckResult(IDictionary<string, object> healthCheckDetail)
		{
			// A null dictionary is rejected; the parameterless constructor supplies an empty one.
			if (healthCheckDetail == null)
			{
				throw new ArgumentNullException("healthCheckDetail");
			}

			// The dictionary is stored by reference, not copied, so the caller's later changes are
			// visible through HealthCheckDetail.
			this.HealthCheckDetail = healthCheckDetail;
		}

		/// <summary>
		/// Gets or sets the client unique identifier.
		/// </summary>
		public Guid ClientId
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the connection check was successful.
		/// </summary>
		public bool IsSuccessful
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the primary message associated with this result.
		/// </summary>
		/// <remarks>
		/// This will be set if an exception is thrown when running the connection check.
		/// </remarks>
		public string Message
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the detailed information available to the connection check.
		/// </summary>
		public IDictionary<string, object> HealthCheckDetail { get; }
	}
}
