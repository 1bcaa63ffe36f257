/*
 * An Exception subtype whose one constructor passes its message on.
 */
namespace Infragistics
{
    public class UndoRedoException : Exception
    {
        public UndoRedoException(string message) : base(message)
        {
        }
    }
}
