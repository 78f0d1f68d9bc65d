using System;
using System.Runtime.Serialization;

namespace Relativity.Transfer
{
	/// <summary>
	/// Represents an error that occurs when a Relativity version is not supported based on the Transfer API.
	/// </summary>
	[Serializable()]
	public class RelativityNotSupportedException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RelativityNotSupportedException"/> class.
		/// </summary>
		public RelativityNotSupportedException()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RelativityNotSupportedException"/> class with the specified error message.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		public RelativityNotSupportedException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RelativityNotSupportedException"/> class with a specified error message and inner exception.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception thrown as a result of a previous Exception.</param>
		public RelativityNotSupportedException(string message, Exception innerException)
			: base(message, innerException) 
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RelativityNotSupportedException"/> class with serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		protected RelativityNotSupportedException(SerializationInfo info, StreamingContext context)
			: base(info, context) 
		{
		}

		/// <summary>
		/// Sets the SerializationInfo with information about the exception.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Follows the exception serialization contract of throwing on a null info before
			// delegating to the base.
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			base.GetObjectData(info, context);
		}
	}
}
