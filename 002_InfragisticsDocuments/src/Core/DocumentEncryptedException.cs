using System;

namespace Infragistics.Documents.Core
{
    /// <summary>
    /// Represents an exception thrown when the document is encrypted.
    /// </summary>
    [Serializable]
    public class DocumentEncryptedException : InvalidOperationException
    {
        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        public DocumentEncryptedException()
            : base(Utilities.GetString("LE_DocumentEncryptedException_DefaultMessage"))
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with an expected exception message.
        /// </summary>
        /// <param name="message">
        /// The expected exception message of a failed execution.
        /// </param>
        public DocumentEncryptedException(string message)
          : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class with an expected exception message referring to the original exception.
        /// </summary>
        /// <param name="message">
        /// The expected exception message of a failed execution.
        /// </param>
        /// <param name="innerException">
        /// An instance describing the exception being handled. Typically, this exception is a <see cref="System.Exception"/>.
        /// </param>
        public DocumentEncryptedException(string message, Exception innerException)
          : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of this class using deserialized data.
        /// </summary>
        /// <param name="info">Serialized data.</param>
        /// <param name="context">Description of the source and the destination of the specified serialized stream.</param>
        protected DocumentEncryptedException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
          : base(info, context)
        {
        }
    }
}
