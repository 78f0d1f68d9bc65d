namespace Relativity.Transfer
{
	using System;

	/// <summary>
	/// A fixed retry delay for each iteration.
	/// </summary>
	internal sealed class RetryFixedTimeStrategy : IRetryStrategy
	{
		/// <summary>
		/// The default wait time between retries is 30 seconds.
		/// </summary>
		public const double DefaultWaitSeconds = 30;

		/// <summary>
		/// Initializes a new instance of the <see cref="RetryFixedTimeStrategy"/> class.
		/// </summary>
		public RetryFixedTimeStrategy() : this(DefaultWaitSeconds)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RetryFixedTimeStrategy"/> class.
		/// </summary>
		/// <param name="seconds">The time in seconds to wait between retries.</param>
		public RetryFixedTimeStrategy(double seconds)
		{
			// The value is not range checked; zero or negative seconds are stored unchanged.
			WaitSeconds = seconds;
		}

		/// <summary>
		/// Gets or sets the wait time in seconds.
		/// </summary>
		public double WaitSeconds { get; set; }

		/// <inheritdoc />
		public Func<int, TimeSpan> Calculation
		{
			get
			{
				// The attempt number is ignored, and WaitSeconds is read when the delegate runs,
				// so changing it affects delegates already handed out.
				return i => TimeSpan.FromSeconds(WaitSeconds);
			}
		}
	}
}
