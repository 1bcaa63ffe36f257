/*
 * Wraps one root UnknownElementCache, set once by the constructor and exposed read-only through
 * RootElement.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core
{
	internal class UnknownStructure
    {
        private readonly UnknownElementCache _rootElement;

        public UnknownStructure(UnknownElementCache rootElement)
        {
            this._rootElement = rootElement;
        }

        public UnknownElementCache RootElement
        {
            get { return this._rootElement; }
        }
    }
}
