using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;

namespace Relativity.Transfer
{
	/// <summary>
	/// Exception helper class.
	/// </summary>
	internal static class ExceptionHelper
	{
		/// <summary>
		/// The write synchronize root.
		/// </summary>
		private static readonly object SyncRoot = new object();

		/// <summary>
		/// The fatal exception candidates.
		/// </summary>
		private static readonly List<Type> FatalExceptionCandidates = new List<Type>
		{
			typeof(AccessViolationException),
			typeof(ApplicationException),
			typeof(BadImageFormatException),
			typeof(DivideByZeroException),
			typeof(DllNotFoundException),
			typeof(EntryPointNotFoundException),
			typeof(InsufficientMemoryException),
			typeof(NullReferenceException),
			typeof(OutOfMemoryException),
			typeof(OverflowException),
			typeof(SecurityException),
			typeof(StackOverflowException),
			typeof(ThreadAbortException)
		};

		/// <summary>
		/// The path exception candidates.
		/// </summary>
		private static readonly List<Type> PathExceptionCandidates = new List<Type>
		{
			typeof(System.IO.DirectoryNotFoundException),
			typeof(System.IO.PathTooLongException),
			typeof(UnauthorizedAccessException)
		};

		/// <summary>
		/// Determines whether the exception is a critical exception.
		/// </summary>
		/// <param name="exception">The exception to test.</param>
		/// <returns><see langword="true" /> if the exception is a critical one; otherwise, <see langword="false" />.</returns>
		/// <exception cref="System.ArgumentNullException">exception</exception>
		public static bool IsFatalException(this Exception exception)
		{
			if (exception == null)
			{
				throw new ArgumentNullException(nameof(exception));
			}

			lock (SyncRoot)
			{
				var exceptionType = exception.GetType();

				// The match is on the exact type, so subclasses do not count. A type derived from
				// ApplicationException, for example, is not reported as fatal.
				return FatalExceptionCandidates.Any(exceptionCandidateType => exceptionType == exceptionCandidateType);
			}
		}

		/// <summary>
		/// Determines whether the exception is a suspected HTTP timeout exception.
		/// </summary>
		/// <param name="exception">The exception to test.</param>
		/// <returns><see langword="true" /> if the exception is suspected to be a HTTP timeout.; otherwise, <see langword="false" />.</returns>
		public static bool IsSuspectedHttpTimeoutException(Exception exception)
		{
			// Only an AggregateException whose direct inner exception is a TaskCanceledException
			// qualifies. A bare TaskCanceledException or a null argument returns false without
			// throwing.
			var aggregateException = exception as AggregateException;
			if (!(aggregateException?.InnerException is TaskCanceledException))
			{
				return false;
			}

			// If the token carried by the cancelled task was never cancelled, the cancellation did
			// not come from the caller, so a timeout is suspected.
			return !((TaskCanceledException)aggregateException.InnerException).CancellationToken.IsCancellationRequested;
		}

		/// <summary>
		/// Determines whether the exception is a path exception.
		/// </summary>
		/// <param name="exception">The exception to test.</param>
		/// <returns><see langword="true" /> if the exception is a path exception; otherwise, <see langword="false" />.</returns>
		/// <exception cref="System.ArgumentNullException">exception</exception>
		public static bool IsPathException(this Exception exception)
		{
			if (exception == null)
			{
				throw new ArgumentNullException(nameof(exception));
			}

			lock (SyncRoot)
			{
				var exceptionType = exception.GetType();

				// Exact type match again, so other IOException types such as FileNotFoundException
				// are not treated as path errors.
				return PathExceptionCandidates.Any(exceptionCandidateType => exceptionType == exceptionCandidateType);
			}
		}
	}
}
