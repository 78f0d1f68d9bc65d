namespace Relativity.Transfer
{
	/// <summary>
	/// Provides factory methods to create retry strategy objects.
	/// </summary>
	public static class RetryStrategies
	{
		/// <summary>
		/// Creates a new exponential backoff strategy.
		/// </summary>
		public static IRetryStrategy CreateExpBackoffStrategy()
		{
			// A new instance is returned on each call, so callers never share strategy state.
			return new RetryExpBackoffStrategy();
		}

		/// <summary>
		/// Creates a new fixed time strategy.
		/// </summary>
		/// <param name="seconds">The wait time in seconds.</param>
		public static IRetryStrategy CreateFixedTimeStrategy(double seconds)
		{
			// The seconds value is passed through without validation.
			return new RetryFixedTimeStrategy(seconds);
		}
	}
}
