namespace Infragistics
{
    /// <summary>
    /// The framework's lookup of string keys to object values.
    /// </summary>
    public class CPDictionary : Dictionary<string, object>
    {
        public CPDictionary()
        {
        }

        public CPDictionary(IDictionary<string, object> source) : base(source)
        {
        }

        /// <summary>
        /// Returns null when the key is absent.
        /// </summary>
        public object Get(string key)
        {
            object value;
            return TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// Copies every entry of other into this dictionary; existing keys are overwritten.
        /// </summary>
        public void AddAll(IDictionary<string, object> other)
        {
            foreach (KeyValuePair<string, object> entry in other)
            {
                this[entry.Key] = entry.Value;
            }
        }
    }
}
