using System;
using System.Net;
using Relativity.Services.Exceptions;

// ReSharper disable once CheckNamespace
namespace Relativity.Services.PivotManager.Models
{
    /// <summary>
    /// Indicates that the requested service did not complete because the service has failed validation.
    /// </summary>
    [Serializable]
    [FaultCode(HttpStatusCode.BadRequest)]
    public class PivotExecutionValidationException : Services.Exceptions.ServiceException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PivotExecutionValidationException" /> class.
        /// </summary>
        /// <param name="reasonForInvalidation">Further details describing the exception.</param>
		public PivotExecutionValidationException(string reasonForInvalidation)
            : base(reasonForInvalidation)
        {
        }
    }
}
