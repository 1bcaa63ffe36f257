using System;
using System.Text;
using System.Runtime.Serialization;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Represent an exception thrown when the file is encrypted by an unsupported algorithm.
	/// </summary>
    [Serializable]
	public class EncryptionAlgorithmNotSupportedException : NotSupportedException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EncryptionAlgorithmNotSupportedException"/> class.
		/// </summary>
		public EncryptionAlgorithmNotSupportedException()
			: base(Utilities.GetString("LE_EncryptionAlgorithmNotSupportedException_DefaultMessage"))
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EncryptionAlgorithmNotSupportedException"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public EncryptionAlgorithmNotSupportedException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EncryptionAlgorithmNotSupportedException"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param> 
		/// <param name="innerException">The exception that is the cause of the current exception, or a null reference.</param>  
		public EncryptionAlgorithmNotSupportedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EncryptionAlgorithmNotSupportedException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo">SerializationInfo</see> that holds the serialized object data about the exception being thrown.</param>
		/// <param name="context">The <see cref="StreamingContext">StreamingContext</see>  that contains contextual information about the source or destination.</param>
		protected EncryptionAlgorithmNotSupportedException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
