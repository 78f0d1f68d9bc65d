namespace Relativity.Transfer
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents errors that occur with attributes on a <see cref="ITransferPath"/>.
	/// </summary>
	[Serializable]
	public class TransferPathAttributeException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransferPathAttributeException"/> class.
		/// </summary>
		public TransferPathAttributeException() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferPathAttributeException"/> class.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		public TransferPathAttributeException(string message) : base(message) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferPathAttributeException"/> class.
		/// </summary>
		/// <param name="message">The error message that explains the reason for the exception.</param>
		/// <param name="innerException">The exception that is the cause of the current exception. If <paramref name="innerException"/> is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public TransferPathAttributeException(string message, Exception innerException) : base(message, innerException) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="TransferPathAttributeException"/> class.
		/// </summary>
		/// <param name="info">The System.Runtime.Serialization.SerializationInfo that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The System.Runtime.Serialization.StreamingContext that contains contextual information about the source or destination.</param>
		protected TransferPathAttributeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
