using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{ 
    /// <summary>
    /// An exception for situations where an invalid element is sent to a reader.
    /// </summary>
    internal class InvalidXLSXElementException : Exception
    {
        /// <summary>
		/// Initializes a new instance of the <see cref="InvalidXLSXElementException"/> class.
		/// </summary>
		/// <param name="elementName">The element name.</param>
		internal InvalidXLSXElementException(string elementName)
            : base(elementName)
        {
            // The element name doubles as the exception message, and is also kept here so a
            // handler can read it without parsing the message.
            this.ElementName = elementName;
        }

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        /// <value>The name of the element.</value>
        public string ElementName { get; private set; }
    }
}
