using System;
using System.Net;
using System.Runtime.Serialization;
using Relativity.Services.Exceptions;

// ReSharper disable once CheckNamespace
namespace Relativity.Services.PivotManager.Models
{
	/// <summary>
    /// Indicates that the requested pivot action was not completed due to an internal server issue.
    /// </summary>
    [Serializable]
    [FaultCode(HttpStatusCode.InternalServerError)]
    public class PivotExecutionFailureException : Services.Exceptions.ServiceException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotExecutionFailureException"/> class.
        /// </summary>
        public PivotExecutionFailureException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotExecutionFailureException"/> class.
        /// </summary>
        /// <param name="message">Further details describing the exception.</param>
        public PivotExecutionFailureException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotExecutionFailureException"/> class.
        /// </summary>
        /// <param name="message">Further details describing the exception.</param>
        /// <param name="innerException">An Exception that caused the exception.</param>
        public PivotExecutionFailureException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

		/// <summary>Initializes a new instance of the <see cref="PivotExecutionFailureException" /> class.</summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
		public PivotExecutionFailureException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
