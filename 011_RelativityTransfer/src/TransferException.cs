using System;
using System.Runtime.Serialization;

namespace Relativity.Transfer
{
    /// <summary>
    ///     The exception that is thrown when there is an error while executing a transfer operation.
    /// </summary>
    /// <seealso cref="System.Exception" />
    [Serializable]
    public class TransferException : Exception
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferException" /> class.
        /// </summary>
        public TransferException() : this(false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferException" /> class.
        /// </summary>
        /// <param name="fatal">True if the exception is fatal; otherwise, false.</param>
        public TransferException(bool fatal)
        {
            // The parameterless constructor routes here, so exceptions without a flag are
            // recoverable by default.
            Fatal = fatal;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public TransferException(string message) : this(message, false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="fatal">True if the exception is fatal; otherwise, false.</param>
        public TransferException(string message, bool fatal) : base(message)
        {
            Fatal = fatal;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public TransferException(string message, Exception innerException) : this(message, innerException, false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        /// <param name="fatal">True if the exception is fatal; otherwise, false.</param>
        public TransferException(string message, Exception innerException, bool fatal) : base(message, innerException)
        {
            Fatal = fatal;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferException" /> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected TransferException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Reads the flag written by GetObjectData; a stream without a "Fatal" entry makes this
            // constructor throw.
            Fatal = info.GetBoolean("Fatal");
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets a value indicating whether this <see cref="TransferException" /> is fatal.
        /// </summary>
        /// <value>True if is fatal; otherwise, false.</value>
        public bool Fatal { get; }

        #endregion

        #region Methods

        /// <summary>
        ///     When overridden in a derived class, sets the <see cref="SerializationInfo" /> with information about the
        ///     exception.
        /// </summary>
        /// <param name="info">The data that is required to serialize or deserialize an object.</param>
        /// <param name="context">
        ///     Describes the source and destination of the serialized stream specified by
        ///     <see cref="SerializationInfo" />.
        /// </param>
        /// <exception cref="ArgumentNullException">info is a null reference (Nothing in Visual Basic). </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // The flag is added before the base data so deserialization restores it alongside the
            // message and inner exception.
            info.AddValue("Fatal", Fatal);
            base.GetObjectData(info, context);
        }

        #endregion
    }
}
