/*
 * Singleton definition of the XML Schema instance namespace under the xsi prefix, with one URI for
 * every conformance class. Its type constant, the URI plus "/type", names the xsi:type attribute
 * that the base class date-time helpers read and write.
 */
namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    /// <summary>
    /// Defines the http://www.w3.org/2001/XMLSchema-instance namespace.
    /// </summary>
    internal sealed class XmlSchemaInstance : XmlNamespaceDefinitionBase
    {
        public static readonly XmlSchemaInstance Instance = new XmlSchemaInstance();

        private const string Namespace = "http://www.w3.org/2001/XMLSchema-instance";
        private const string _NamespacePrefix = "xsi";

        private XmlSchemaInstance() { }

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

        public const string type = Namespace + @"/type";

    }
}
