using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization
{
    /// <summary>
    /// A cache object for chart deserialization.
    /// </summary>
    internal class ChartDeserializationCache
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartDeserializationCache"/> class.
        /// </summary>
        public ChartDeserializationCache()
        {
            // All three dictionaries are created up front and their setters are private, so they
            // are never null. Callers add to them rather than replace them.
            this._Charts = new Dictionary<string, object>();
            this._ChartStyles = new Dictionary<string, object>();
            this._ColorStyles = new Dictionary<string, object>();
        }

        /// <summary>
        /// Gets cached charts parts' content.
        /// </summary>
        public Dictionary<string, object> _Charts { get; private set; }

        /// <summary>
        /// Gets cached chart styles parts' content.
        /// </summary>
        public Dictionary<string, object> _ChartStyles { get; private set; }

        /// <summary>
        /// Gets or sets the _FormatScheme.
        /// </summary>
        public object _FormatScheme { get; set; }

        /// <summary>
        /// Gets cached chart color styles parts' content.
        /// </summary>
        public Dictionary<string, object> _ColorStyles { get; private set; }
    }
}
