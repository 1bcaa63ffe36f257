/*
 * Wraps an XmlWriter for one XML part and writes elements and attributes given in strict form, a
 * namespace URI and a local name joined by the last '/', translating them to the document's
 * conformance class and to prefixes already declared on the writer. It also collects namespace
 * prefixes declared as ignorable and emits them as a single markup-compatibility Ignorable
 * attribute on the element still open; the start, end, text, raw-XML, unknown-structure and
 * declaration writers flush that list first. Callers must therefore write namespace declarations
 * and attributes right after starting an element and before its content or children.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
    internal class XmlWriteManager
    {
        private readonly OfficeDocumentManager _documentManager;
        /// <summary>
        /// Prefixes declared with isIgnorable since the last flush; VerifyIgnorableAttribute writes
        /// and then empties this list.
        /// </summary>
        private readonly List<string> _ignorablePrefixes = new List<string>();
        private readonly XmlPartManagerBase _partManager;
        private readonly XmlWriter _writer;

        /// <summary>
        /// The document manager comes from the part manager, so its Conformance drives every name
        /// translation below.
        /// </summary>
        public XmlWriteManager(XmlPartManagerBase partManager, XmlWriter writer)
        {
            _documentManager = partManager.DocumentManager;
            _partManager = partManager;
            _writer = writer;
        }

        /// <summary>
        /// Gives the prefix bound on the writer to the definition's URI for the current
        /// conformance, or null when none is in scope; WriteAlternateContentElement relies on the
        /// null case to find namespaces still to declare.
        /// </summary>
        public string LookupPrefix(XmlNamespaceDefinitionBase namespaceDefinition)
        {
            return _writer.LookupPrefix(namespaceDefinition.GetNamespaceUri(_documentManager.Conformance));
        }

        /// <summary>
        /// Splits at the last '/', so ".../markup-compatibility/2006/Ignorable" gives namespace
        /// ".../markup-compatibility/2006" and local name "Ignorable"; a name with no '/' gets an
        /// empty namespace and an empty prefix.
        /// </summary>
        private void ParseQualifiedName(string strictQualifiedName, out string prefix, out string localName, [SuppressMessage("Microsoft.Quality", "CSE0003:DoNotDeclareOutputVariablesAsRefInVoidMethods"), SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")] out string namespaceName)
        {
            int slashIndex = strictQualifiedName.LastIndexOf('/');
            if (slashIndex < 0)
            {
                localName = strictQualifiedName;
                namespaceName = @"";
                prefix = string.Empty;
                return;
            }

            localName = strictQualifiedName.Substring(slashIndex + 1);
            namespaceName = strictQualifiedName.Substring(0, slashIndex);
            // Outside strict conformance, a namespace the document manager knows is replaced by
            // its URI for the current conformance; an unknown one is kept as split.
            if (_documentManager.Conformance != ST_ConformanceClass.strict)
            {
                var namespaceDefinition = _documentManager.GetNamespaceDefinition(namespaceName);
                if (namespaceDefinition != null)
                {
                    namespaceName = namespaceDefinition.GetNamespaceUri(_documentManager.Conformance);
                }
            }
            prefix = _writer.LookupPrefix(namespaceName);
            // The split drops a trailing '/', so when no prefix is bound the URI is retried with
            // the slash restored, and the slashed URI is kept only if that lookup succeeds. If
            // both fail, prefix stays null or empty and the choice is left to the writer.
            if (string.IsNullOrEmpty(prefix))
            {
                string namespaceNameWithEndSlash = namespaceName + '/';
                prefix = _writer.LookupPrefix(namespaceNameWithEndSlash);
                if (string.IsNullOrEmpty(prefix) == false)
                {
                    namespaceName = namespaceNameWithEndSlash;
                }
            }
        }

        /// <summary>
        /// Writes the pending prefixes, space-separated, as an Ignorable attribute plus the
        /// markup-compatibility namespace declaration on the element whose start tag is still open;
        /// it has to run before that tag is closed by content, a child or an end tag.
        /// </summary>
        private void VerifyIgnorableAttribute()
        {
            if (_ignorablePrefixes.Count == 0)
            {
                return;
            }

            this.WriteNamespaceDeclaration(NamespaceDefinitions.MarkupCompatibility2006.Instance);
            this.WriteAttribute(@"http://schemas.openxmlformats.org/markup-compatibility/2006/Ignorable", string.Join(@" ", _ignorablePrefixes));
            // Clearing keeps the same prefixes from being repeated on a later element.
            _ignorablePrefixes.Clear();
        }

        /// <summary>
        /// Writes an AlternateContent block in which each choice becomes a Choice element holding
        /// whatever its ChoiceContent callback writes, followed by an optional Fallback holding
        /// fallbackContent's output. With closeElement false the outer element stays open so the
        /// caller can add more and close it later.
        /// </summary>
        public void WriteAlternateContentElement(IEnumerable<AlternateContentChoice> choices, Action fallbackContent = null, bool closeElement = true)
        {
            if (choices != null)
            {
                // A set, so a namespace required by several choices is declared once; only
                // namespaces with no prefix in scope are collected.
                var requiredNamespaces = new HashSet<XmlNamespaceDefinitionBase>();
                foreach (var choice in choices)
                {
                    foreach (var namespaceDefinition in choice.RequiredNamespaces.Where(n => LookupPrefix(n) == null))
                    {
                        requiredNamespaces.Add(namespaceDefinition);
                    }
                }

                MarkupCompatibility2006.WriteAlternateContentElement(_partManager);
                // Declaring these on the AlternateContent element puts their prefixes in scope for
                // every Choice that requires them.
                foreach (var requiredNamespace in requiredNamespaces)
                {
                    this.WriteNamespaceDeclaration(requiredNamespace);
                }

                foreach (var choice in choices)
                {
                    MarkupCompatibility2006.WriteChoiceElement(_partManager, choice.RequiredNamespaces);
                    choice.ChoiceContent();
                    // Closes this choice's Choice element, so the ChoiceContent callback must
                    // leave the writer at the depth it found it.
                    this.WriteEndElement();
                }
            }

            if (fallbackContent != null)
            {
                MarkupCompatibility2006.WriteFallbackElement(_partManager);
                fallbackContent();
                this.WriteEndElement();
            }

            // When choices is null no AlternateContent start is written here, so this closes
            // whatever element the caller has open.
            if (closeElement)
            {
                this.WriteEndElement();
            }
        }

        /// <summary>
        /// A null value omits the attribute entirely, so callers can pass optional values straight
        /// through; an empty string is still written.
        /// </summary>
        public void WriteAttribute(string strictAttributeName, string value)
        {
            // At the time of writing, 'null' is the only special value.
            if (value == null)
            {
                return;
            }

            string prefix;
            string localName;
            string namespaceUri;
            this.ParseQualifiedName(strictAttributeName, out prefix, out localName, out namespaceUri);
            this.WriteAttribute(prefix, localName, namespaceUri, value);
        }

        /// <summary>
        /// Writes the given prefix and namespace as they are, with no conformance translation and
        /// no ignorable flush.
        /// </summary>
        public void WriteAttribute(string prefix, string localName, string namespaceUri, string value)
        {
            _writer.WriteAttributeString(prefix, localName, namespaceUri, value);
        }

        /// <summary>
        /// Writes an attribute with no namespace.
        /// </summary>
        public void WriteAttributeLocal(string localName, string value)
        {
            _writer.WriteAttributeString(localName, value);
        }

        /// <summary>
        /// Flushing here covers an element that gets no content after its declarations, placing the
        /// Ignorable attribute before its end tag.
        /// </summary>
        public void WriteEndElement()
        {
            this.VerifyIgnorableAttribute();
            _writer.WriteEndElement();
        }

        public void WriteStartElement(string strictAttributeName)
        {
            this.WriteStartElement(strictAttributeName, null);
        }

        /// <summary>
        /// A null prefix from the lookup, meaning none is bound, is replaced by defaultPrefix; the
        /// empty prefix given to a name without '/' is kept, so defaultPrefix has no effect there.
        /// </summary>
        public void WriteStartElement(string strictElementName, string defaultPrefix)
        {
            string prefix;
            string localName;
            string namespaceUri;
            this.ParseQualifiedName(strictElementName, out prefix, out localName, out namespaceUri);
            this.WriteStartElement(prefix ?? defaultPrefix, localName, namespaceUri);
        }

        /// <summary>
        /// Flushing first puts pending ignorable prefixes on the parent, whose start tag is still
        /// open, before the child begins.
        /// </summary>
        public void WriteStartElement(string prefix, string localName, string namespaceUri)
        {
            this.VerifyIgnorableAttribute();
            _writer.WriteStartElement(prefix, localName, namespaceUri);
        }

        /// <summary>
        /// Skips name translation and the ignorable flush, writing an element with only a local
        /// name.
        /// </summary>
        public void WriteStartElementLocal(string localName)
        {
            _writer.WriteStartElement(localName);
        }

        /// <summary>
        /// With isIgnorable true the prefix is also queued for the Ignorable attribute written at
        /// the next flush.
        /// </summary>
        public void WriteNamespaceDeclaration(XmlNamespaceDefinitionBase namespaceDefinition, bool isIgnorable = false)
        {
            this.WriteNamespaceDeclaration(
                namespaceDefinition.NamespacePrefix,
                namespaceDefinition.GetNamespaceUri(_documentManager.Conformance),
                isIgnorable);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "ndp001")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "namespacePrefix"), SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "strictNamespaceUri")]
        private void WriteNamespaceDeclaration(string namespacePrefix, string strictNamespaceUri, bool isIgnorable = false)
        {
            string namespaceUri = strictNamespaceUri;
            // Outside strict conformance, a URI the document manager recognizes is replaced by its
            // URI for the current conformance, the same mapping ParseQualifiedName applies.
            if (_documentManager.Conformance != ST_ConformanceClass.strict)
            {
                var namespaceDefinition = _documentManager.GetNamespaceDefinition(strictNamespaceUri);
                if (namespaceDefinition != null)
                {
                    namespaceUri = namespaceDefinition.GetNamespaceUri(_documentManager.Conformance);
                }
            }

            // An attribute in the xmlns namespace produces xmlns:prefix="uri" on the open start
            // tag, so this must follow a start element and come before its content.
            _writer.WriteAttributeString(@"xmlns", namespacePrefix, @"http://www.w3.org/2000/xmlns/", namespaceUri);
            if (isIgnorable)
            {
                _ignorablePrefixes.Add(namespacePrefix);
            }
        }

        public void WriteRawXml(string xml)
        {
            this.VerifyIgnorableAttribute();
            _writer.WriteRaw(xml);
        }

        /// <summary>
        /// Replays a cached element tree, letting the part manager take over any element along the
        /// way.
        /// </summary>
        public void WriteUnknownStructure(UnknownStructure unknownStructure)
        {
            this.VerifyIgnorableAttribute();
            var ancestorStack = new Stack<UnknownElementCache>();
            this.WriteUnknownElement(unknownStructure.RootElement, ancestorStack);
        }

        /// <summary>
        /// Recursive: children are written between an element's start and end, with the element
        /// pushed on ancestorStack meanwhile so TryOverwriteRoundTripData sees the chain of
        /// parents, nearest on top.
        /// </summary>
        private void WriteUnknownElement(UnknownElementCache elementData, Stack<UnknownElementCache> ancestorStack)
        {
            var overwriteResult = _partManager.TryOverwriteRoundTripData(elementData, ancestorStack);
            // The part manager wrote the whole subtree, so nothing more, not even the end tag, is
            // written here.
            if (overwriteResult == OverwriteRoundTripDataResult.ElementAndDescendantsWritten)
            {
                return;
            }

            // When the part manager wrote only the start, the cached attributes and value are
            // skipped as well, but the children and the end tag still come from the cache.
            if (overwriteResult != OverwriteRoundTripDataResult.ElementStartWritten)
            {
                // Element and attribute names are converted to the current conformance and written
                // with their own prefix, bypassing ParseQualifiedName.
                var elementName = elementData.ElementName.ToCurrentConformance(_documentManager);
                this.WriteStartElement(elementName.Prefix, elementName.LocalName, elementName.NamespaceURI);
                if (elementData.HasAttributes)
                {
                    foreach (var attribute in elementData.Attributes)
                    {
                        var attributeName = attribute.AttributeName.ToCurrentConformance(_documentManager);
                        this.WriteAttribute(attributeName.Prefix, attributeName.LocalName, attributeName.NamespaceURI, attribute.Value);
                    }
                }

                if (elementData.Value != null)
                {
                    this.WriteValue(elementData.Value);
                }
            }

            if (elementData.HasChildren)
            {
                ancestorStack.Push(elementData);
                foreach (var childData in elementData.Children)
                {
                    this.WriteUnknownElement(childData, ancestorStack);
                }
                // Popping balances the push, so each sibling sees the same ancestors.
                ancestorStack.Pop();
            }
            this.WriteEndElement();
        }

        public void WriteValue(string value)
        {
            this.VerifyIgnorableAttribute();
            _writer.WriteString(value);
        }

        /// <summary>
        /// Builds the declaration text and writes it as a processing instruction named xml. An
        /// empty encoding or standalone is left out, so ("1.0", "UTF-8", "") gives version="1.0"
        /// encoding="UTF-8"; both must be non-null because their Length is read.
        /// </summary>
        public void WriteXmlDeclaration(string version, string encoding, string standalone)
        {
            this.VerifyIgnorableAttribute();
            StringBuilder data = new StringBuilder("version=\"" + version + '\"');
            if (encoding.Length > 0)
            {
                data.Append(" encoding=\"");
                data.Append(encoding);
                data.Append('\"');
            }
            if (standalone.Length > 0)
            {
                data.Append(" standalone=\"");
                data.Append(standalone);
                data.Append('\"');
            }
            _writer.WriteProcessingInstruction("xml", data.ToString());
        }
    }
}
