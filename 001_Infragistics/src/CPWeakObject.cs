namespace Infragistics
{
    /// <summary>
    /// Holds an object without keeping it alive.
    /// </summary>
    public class CPWeakObject
    {
        private readonly WeakReference _reference;

        public CPWeakObject(object value)
        {
            _reference = new WeakReference(value);
        }

        public bool IsAlive => _reference.IsAlive;

        public object Value => _reference.Target;
    }
}
