/*
 * Singleton definition of the standard XML namespace under the xml prefix, with one URI for every
 * conformance class. Its lang and space constants join that URI and a local name with a slash. Its
 * helper writes xml:space="preserve" onto the element currently open in a write manager, which the
 * base class string writer relies on to keep edge whitespace.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    /// <summary>
    /// Defines the http://www.w3.org/XML/1998/namespace namespace that is used by Office documents.
    /// </summary>
    internal sealed class XmlNamespace : XmlNamespaceDefinitionBase
    {
        public static readonly XmlNamespace Instance = new XmlNamespace();

        private const string Namespace = "http://www.w3.org/XML/1998/namespace";
        private const string _NamespacePrefix = "xml";

        private XmlNamespace() { }

        #region Namespace

        public override string GetNamespaceUri(ST_ConformanceClass conformance)
        {
            return Namespace;
        }

        #endregion Namespace

        #region NamespacePrefix

        public override string NamespacePrefix
        {
            get
            {
                return _NamespacePrefix;
            }
        }

        #endregion NamespacePrefix

        public const string lang = Namespace + @"/lang";
        public const string space = Namespace + @"/space";

        /// <summary>
        /// Assumes you're at the element where this attribute applies.
        /// </summary>
        public static void WriteSpacePreserveAttribute(XmlWriteManager writeManager)
        {
            // Must run after the element's start is written and before its value, because
            // attributes cannot follow content.
            writeManager.WriteAttribute(_NamespacePrefix, "space", Namespace, "preserve");
        }
    }
}
