/*
 * Defines three singleton XML namespace definitions that part managers use when reading and
 * writing Office Open XML. One has an empty URI and prefix, one is for IG office extension
 * attributes, and one is for markup compatibility. Each returns a constant URI from
 * GetNamespaceUri, whatever the conformance class, and a constant prefix from NamespacePrefix. The
 * static Write helpers start an element on the part manager's XmlWriteManager and may add
 * namespace declarations or attributes, but they leave the element open for the caller to fill and
 * end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    #region EmptyNamespace

    /// <summary>
    /// Attached to parent elements without a prefix
    /// </summary>
    internal sealed class EmptyNamespace : XmlNamespaceDefinitionBase
    {
        /// <summary>
        /// Local name passed to WriteStartElement by WriteXmlElement, with no prefix.
        /// </summary>
        public const string xml = "xml";
        /// <summary>
        /// Shared single instance; the private constructor prevents any other from being created.
        /// </summary>
        public static readonly EmptyNamespace Instance = new();

        private EmptyNamespace() { }

        /// <summary>
        /// Returns an empty URI for every conformance class, matching the empty prefix below.
        /// </summary>
        public override string GetNamespaceUri(ST_ConformanceClass conformance) => string.Empty;

        public override string NamespacePrefix => string.Empty;

        /// <summary>
        /// Calls to this method compile only when DEBUG is defined, and its body is empty, so it
        /// has no effect either way.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ReadXmlElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Starts the element, then declares the VML and Office namespaces on it. The declarations
        /// come after WriteStartElement so they belong to the new element. The element stays open
        /// for the caller.
        /// </summary>
        public static void WriteXmlElement(XmlPartManagerBase partManager, decimal? startAngleValue = null, decimal? endAngleValue = null)
        {
            partManager.XmlWriteManager.WriteStartElement(xml);
            var conformance = partManager.DocumentManager.Conformance;
            partManager.XmlWriteManager.WriteNamespaceDeclaration(VmlNamespace.Instance, false);
            partManager.XmlWriteManager.WriteNamespaceDeclaration(OfficeNamespace.Instance, false);
        }
    }
    #endregion //EmptyNamespace

    #region IGOfficeExtensions

    /// <summary>
    /// Attribute IG Office Extensions - 
    /// </summary>
    internal sealed class IGOfficeExtensions : XmlNamespaceDefinitionBase
    {
        #region Static Members

        /// <summary>
        /// Kept private; callers reach it only through GetNamespaceUri and the attribute constants
        /// below.
        /// </summary>
        private const string Namespace = "http://schemas.infragistics.com/officeExtensions";
        private const string _NamespacePrefix = "ig";

        // attributes

        public const string isSupported = Namespace + "/isSupported";
        /// <summary>
        /// Each attribute constant joins the namespace URI, a slash and the attribute name into one
        /// string, so this one ends in "/listId".
        /// </summary>
        public const string listId = Namespace + "/listId";
        public const string nodeId = Namespace + "/nodeId";
        public const string unclosedParagraph = Namespace + "/unclosedParagraph";

        #endregion // Static Members

        #region Singleton Owner

        /// <summary>
        /// Shared single instance; the constructor is private.
        /// </summary>
        public static readonly IGOfficeExtensions Instance = new();

        #endregion // Singleton Owner

        #region Private Ctor

        private IGOfficeExtensions() { }

        #endregion // Private Ctor		

        #region Overrides

        public override string GetNamespaceUri(ST_ConformanceClass conformance) => Namespace;

        public override string NamespacePrefix => _NamespacePrefix;

        #endregion // Overrides		
    }
    #endregion //IGOfficeExtensions

    #region MarkupCompatibility2006

    /// <summary>
    /// Markup Compatibility 2006 Namespace 
    /// </summary>
    internal sealed class MarkupCompatibility2006 : XmlNamespaceDefinitionBase
    {
        #region Static Members

        /// <summary>
        /// Public, unlike the IG URI, so other code can compare against it directly.
        /// </summary>
        public const string Namespace = "http://schemas.openxmlformats.org/markup-compatibility/2006";
        private const string _NamespacePrefix = "mc";

        // child elements
        public const string AlternateContent = Namespace + "/AlternateContent";
        public const string Choice = Namespace + "/Choice";
        public const string Fallback = Namespace + "/Fallback";
        public const string Ignorable = Namespace + "/Ignorable";

        // attributes
        private const string Requires_Attribute = "Requires";

        #endregion // Static Members

        #region Singleton Owner

        public static readonly MarkupCompatibility2006 Instance = new();

        #endregion // Singleton Owner

        #region Private Ctor

        private MarkupCompatibility2006() { }

        #endregion // Private Ctor		

        #region Overrides

        public override string GetNamespaceUri(ST_ConformanceClass conformance) => Namespace;

        public override string NamespacePrefix => _NamespacePrefix;

        #endregion // Overrides		

        #region Element Helpers

        #region AlternateContent element

        [Conditional("DEBUG")]
        public static void ReadAlternateContentElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Only starts the element with the mc prefix; Choice and Fallback children are written by
        /// the caller before ending it.
        /// </summary>
        public static void WriteAlternateContentElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(AlternateContent, _NamespacePrefix);
        }
        #endregion //AlternateContent element

        #region Choice element

        /// <summary>
        /// Reads the Requires attribute of the current element; the value may be null, as its type
        /// allows.
        /// </summary>
        public static void ReadChoiceElement(XmlPartManagerBase partManager, out string? requiresValue)
        {
            requiresValue = partManager.GetOnlyAttributeValue(Requires_Attribute);
        }

        public static void WriteChoiceElement(XmlPartManagerBase partManager, IEnumerable<XmlNamespaceDefinitionBase> requiredNamespaces)
        {
            // Joins the prefixes of the required namespaces with single spaces, so namespaces with
            // prefixes "v" and "o" give "v o". An empty sequence gives an empty string.
            WriteChoiceElement(partManager, String.Join(" ", requiredNamespaces.Select(n => n.NamespacePrefix)));
        }

        public static void WriteChoiceElement(XmlPartManagerBase partManager, string requiresValue)
        {
            // The Requires attribute is written right after the start tag so that it lands on this
            // Choice element.
            partManager.XmlWriteManager.WriteStartElement(Choice, _NamespacePrefix);

            string? attr = requiresValue;
            partManager.XmlWriteManager.WriteAttribute(Requires_Attribute, attr);
        }
        #endregion //Choice element

        #region Fallback element

        [Conditional("DEBUG")]
        public static void ReadFallbackElement(XmlPartManagerBase partManager)
        {
        }

        /// <summary>
        /// Only starts the Fallback element; the caller writes its content and ends it.
        /// </summary>
        public static void WriteFallbackElement(XmlPartManagerBase partManager)
        {
            partManager.XmlWriteManager.WriteStartElement(Fallback, _NamespacePrefix);
        }
        #endregion //Fallback element

        #endregion // Element Helpers		
    }
    #endregion //MarkupCompatibility2006
}
