namespace Infragistics.Documents.OfficeOpenXml.Core
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    /// <summary>
    /// Keeps an element the reader did not understand, with its attributes, children and text, so
    /// it can be written back unchanged.
    /// </summary>
    [DebuggerDisplay("UnknownElementCache: {_elementName}")]
    internal class UnknownElementCache
    {
        /// <summary>
        /// Stores the attributes on this element.
        /// </summary>
        private List<AttributeValue> _attributes;
        
        /// <summary>
        /// Stores the child elements on this element.
        /// </summary>
        private List<UnknownElementCache> _children;
        
        /// <summary>
        /// The qualified name for this element.
        /// </summary>
        private readonly QualifiedNameInfo _elementName;

        /// <summary>
        /// Stores a tag that should be serialized to roundtrip this element.
        /// </summary>
        #pragma warning disable

        private object _roundTripTag;

        /// <summary>
        /// Stores a value that should be serialized to roundtrip this element.
        /// </summary>
        private string _value;

        #pragma warning restore

        public UnknownElementCache( QualifiedNameInfo elementName, string value )
        {
            _elementName = elementName;
            _value = value;
        }

        /// <summary>
        /// Gets the specified attribute value.
        /// </summary>
        /// <param name="documentManager">Used to lookup the strict namespaces of attribute names.</param>
        public AttributeValue? GetAttribute(string strictAttributeName, OfficeDocumentManager documentManager)
        {
            // Reading Attributes creates an empty list, so even a lookup allocates one; use
            // HasAttributes to test without allocating.
            foreach ( AttributeValue attribute in this.Attributes )
            {
                QualifiedNameInfo qualifiedName = attribute.AttributeName;
                // Names are compared after strict translation, so the caller must pass the strict
                // form of the name; the first match in document order wins.
                if ( qualifiedName.GetStrictQualifiedName( documentManager ) == strictAttributeName )
                    return attribute;
            }

            return null;
        }

        /// <summary>
        /// Returns a child <see cref="UnknownElementCache"/> object that represents the specific element.
        /// </summary>
        /// <param name="documentManager">Used to lookup the strict namespaces of element names.</param>
        public UnknownElementCache GetChild(string strictElementName, OfficeDocumentManager documentManager)
        {
            // Returns null when no child matches. Only direct children are searched.
            return this.Children.FirstOrDefault( e => e.ElementName.GetStrictQualifiedName( documentManager ) == strictElementName );
        }

        /// <summary>
        /// Returns all child <see cref="UnknownElementCache"/> objects that represent the specific element.
        /// </summary>
        /// <param name="documentManager">Used to lookup the strict namespaces of element names.</param>
        public IEnumerable<UnknownElementCache> GetChildren(string strictElementName, OfficeDocumentManager documentManager)
        {
            // Lazy sequence: it is evaluated against the children as they stand when enumerated,
            // not when called.
            return this.Children.Where( e => e.ElementName.GetStrictQualifiedName( documentManager ) == strictElementName );
        }

        /// <summary>
        /// Returns all descendant <see cref="UnknownElementCache"/> objects that represents the specific element.
        /// </summary>
        /// <param name="documentManager">Used to lookup the strict namespaces of element names.</param>
        public IEnumerable<UnknownElementCache> GetDescendants(string strictElementName, OfficeDocumentManager documentManager)
        {
            // Depth-first, pre-order: a matching child is yielded before its own matching
            // descendants. Recursion depth follows nesting depth.
            foreach (UnknownElementCache child in this.Children)
            {
                if (child.ElementName.GetStrictQualifiedName(documentManager) == strictElementName)
                {
                    yield return child;
                }

                // A match does not stop the descent, so matching elements nested inside matches
                // are also returned.
                foreach (UnknownElementCache descendant in child.GetDescendants(strictElementName, documentManager))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Gets the attribute values on the element.
        /// </summary>
        public List<AttributeValue> Attributes
        {
            get
            {
                // we create a list on demand.
                if ( _attributes == null )
                    _attributes = new List<AttributeValue>();

                return _attributes;
            }
        }

        /// <summary>
        /// Returns true if there are attributes related to this element.
        /// </summary>
        public bool HasAttributes
        {
            // Tests the field rather than the property so that asking does not create the list.
            get { return _attributes != null && _attributes.Count != 0; }
        }

        /// <summary>
        /// Gets the child elements..
        /// </summary>
        public List<UnknownElementCache> Children
        {
            get
            {
                // we create a list on demand.
                if ( _children == null )
                    _children = new List<UnknownElementCache>();

                return _children;
            }
        }

        /// <summary>
        /// Gets whether this element has children.
        /// </summary>
        public bool HasChildren
        {
            // Like HasAttributes, this avoids creating the child list.
            get { return _children != null && _children.Count != 0; }
        }

        /// <summary>
        /// Gets the name of the element.
        /// </summary>
        public QualifiedNameInfo ElementName
        {
            get { return _elementName; }
        }

        /// <summary>
        /// Gets or sets some tag that is used to roundtrip this element.
        /// </summary>
        public object RoundTripTag
        {
            get { return _roundTripTag; }
            set { _roundTripTag = value; }
        }

        /// <summary>
        /// Gets or sets some string value that is used to write back this element.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
