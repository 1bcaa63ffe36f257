/*
 * Reads and writes the f and sqref string elements of one fixed XML namespace, through one shared
 * instance that gives the part managers this namespace's URI and its xm prefix.
 */
using System;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Excel.NamespaceDefinitions {
    internal sealed class Excel2006Main : XmlNamespaceDefinitionBase {

        #region Constants
        internal const string Namespace = "http://schemas.microsoft.com/office/excel/2006/main";
        internal const string _NamespacePrefix = "xm";

        //Element strings
        public const string f = Namespace + "/f";
        /// <summary>
        /// Like f above, each element key is the namespace URI, a slash and the local name; the
        /// read and write helpers take this key.
        /// </summary>
        public const string sqref = Namespace + "/sqref";
        #endregion Constants

        // Singleton
        public static readonly Excel2006Main Instance = new Excel2006Main();

        /// <summary>
        /// Private, so Instance stays the only object of this class.
        /// </summary>
        private Excel2006Main() {
        }

        /// <summary>
        /// Returns the same URI whatever the conformance class, so strict and transitional
        /// documents both use this one namespace.
        /// </summary>
        public override string GetNamespaceUri(ST_ConformanceClass conformance) {
            return Namespace;
        }

        public override string NamespacePrefix {
            get { return _NamespacePrefix; }
        }

        #region f

        public static void ReadFElement(XmlPartManagerBase partManager,
            out String value) {
            value = ReadXmlStringElement(partManager, f);
        }

        /// <summary>
        /// Writes value as the text of the f element, written with the xm prefix.
        /// </summary>
        public static void WriteFElement(XmlPartManagerBase partManager,
            String value) {
            WriteXmlStringElement(partManager, f, _NamespacePrefix, value);
        }

        #endregion f

        #region sqref

        public static void ReadSqrefElement(XmlPartManagerBase partManager,
            out String value) {
            value = ReadXmlStringElement(partManager, sqref);
        }

        public static void WriteSqrefElement(XmlPartManagerBase partManager,
            String value) {
            WriteXmlStringElement(partManager, sqref, _NamespacePrefix, value);
        }

        #endregion sqref
    }
}
