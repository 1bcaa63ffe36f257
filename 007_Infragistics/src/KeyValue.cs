/*
 * Pairs an object key with an object value; both are fixed at construction.
 */
namespace Infragistics
{
	public class KeyValue
	{
		public object Key { get; private set; }

		public object Value { get; private set; }

		public KeyValue (object key, object value)
		{
			Key = key;
			Value = value;
		}
	}
}
